using UnityEngine;

/// <summary>
/// When this melee collider touches a Player1 object, it plays that object's sound, spawns
/// particles at z -2 and removes one point of Player1 life.
/// </summary>
public class MeleeCollision2 : MonoBehaviour
{
    public GameObject particles;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player1")
        {
            collision.gameObject.GetComponent<AudioSource>().Play();
            Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);

            collision.gameObject.GetComponent<Player1>().playerLife -= 1;
        }

    }
}
