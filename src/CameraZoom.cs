/*
 * Sets a PixelPerfectCamera's reference resolution from the screen size and zoomLvl. This happens
 * on enable, in edit mode too, and again every frame. The mouse wheel can optionally step zoomLvl.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class CameraZoom : MonoBehaviour
{
    [Range(1f,18f)]
    public int zoomLvl=1;
    private PixelPerfectCamera pixelPerfectCamera;

    public bool mouseWheelZoom;

    private void OnEnable()
    {
        pixelPerfectCamera =  GetComponent<PixelPerfectCamera>();

        // The integer division runs before the multiplication. A screen 1920 wide at zoomLvl 2
        // gives 1920/10*2 = 384.
        pixelPerfectCamera.refResolutionX=Screen.width/10 * zoomLvl;
        pixelPerfectCamera.refResolutionY=Screen.height/10 * zoomLvl;
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling down zooms out, at most to level 5, and scrolling up zooms back in to level 1,
        // one level per frame. The inspector range allows up to 18.
        if(Input.mouseScrollDelta.y<0 && mouseWheelZoom && zoomLvl<5){
            zoomLvl++;
        }
        if(Input.mouseScrollDelta.y>0 && mouseWheelZoom && zoomLvl>1){
            zoomLvl--;
        }
        
        pixelPerfectCamera.refResolutionX=Screen.width/10 * zoomLvl;
        pixelPerfectCamera.refResolutionY=Screen.height/10 * zoomLvl;
    }
}
