/*
 * Keeps the camera on Player1 and Player2. Each frame it moves to their midpoint, keeping its own
 * z. Once the players are more than 10 units apart, it sets the orthographic size to half their
 * separation.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    private float offset = 20;

    public GameObject Player1;
    public GameObject Player2;
    float distance;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 P1 = Player1.transform.position;
        Vector3 P2 = Player2.transform.position;
        // Half of the players' separation. The orthographic size is half the view height, so this
        // value keeps both players inside the frame vertically.
        distance=(P2-P1).magnitude/2;
        transform.position = new Vector3(GetPoint().x, GetPoint().y, this.transform.position.z);


        // Only a size above 5 is changed, and only to a value above 5. For example, players 12
        // apart give distance 6, and the size becomes 6.
        if(this.gameObject.GetComponent<Camera>().orthographicSize>4.99f && distance>5)
        {
            this.gameObject.GetComponent<Camera>().orthographicSize=distance;
        }
        
    }

    Vector3 GetPoint()
    {
        Vector3 P1 = Player1.transform.position;
        Vector3 P2 = Player2.transform.position;

        Vector3 dir = (P2 - P1).normalized;
  
        Vector3 RightOfVector = Vector3.Cross(dir, Vector3.right);

        return ((P1 + P2) / 2) + RightOfVector * offset;
    }
}
