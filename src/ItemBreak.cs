/*
 * Swaps an intact prop for its broken pieces. When a Pillow hits it, it activates every object in
 * breakProps and then deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBreak : MonoBehaviour
{
    public List<GameObject> breakProps = new List<GameObject>();

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.gameObject.tag == "Pillow")
        {
            foreach(GameObject go in breakProps)
            {
                go.SetActive(true);
            }
            this.gameObject.SetActive(false);
        }
    }
}
