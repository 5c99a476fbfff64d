/*
 * Decides what a thrown pillow does on impact, based on who threw it. Shoot.Fire stores the
 * thrower's tag through setInstantiated. OnCollisionEnter2D then damages the opposing player,
 * bursts into particles against another Pillow, or puts the mom on alert with her stressCount at
 * 0. Against anything other than its thrower it simply bursts. Particles from player and pillow
 * hits get a third of the pillow's speed along its facing. A pillow whose instantiatedBy matches
 * neither player ignores every collision.
 */
using UnityEngine;

public class PillowCollision : MonoBehaviour
{

    /// <summary>
    /// The shooter's tag, set once by setInstantiated straight after Instantiate.
    /// </summary>
    private string instantiatedBy;
    public GameObject particles;

    private Rigidbody2D rb;

    /// <summary>
    /// Divides the pillow's speed to get the particle speed. A pillow moving at 50 gives particles
    /// 50/3, about 16.7.
    /// </summary>
    const int divider = 3;

    private void Awake()
    {
        // Cached in Awake so its velocity can be read during collisions.
        rb = this.gameObject.GetComponent<Rigidbody2D>();

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject);
        // A tag comparison. If the field was never set, it is null and matches neither branch.
        if (instantiatedBy == "Player1")
        {
            if (collision.gameObject.tag == "Player2")
            {
                collision.gameObject.GetComponent<AudioSource>().Play();
                collision.gameObject.GetComponent<Player2>().playerLife -= 1;
                // These branches need a Rigidbody2D on the particle prefab, because its velocity
                // is set straight after Instantiate.
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity).GetComponent<Rigidbody2D>().velocity = transform.right * rb.velocity.magnitude / divider;
                Destroy(this.gameObject);
            }
            else if (collision.gameObject.tag == "Pillow")
            {

                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity).GetComponent<Rigidbody2D>().velocity = transform.right * rb.velocity.magnitude / divider;
                // During the 0.5 s delay, further collisions are still handled. The pillow can
                // spawn more particles or hit a player before it is removed.
                Destroy(this.gameObject, 0.5f);
            }
            else if (collision.gameObject.CompareTag("Mom"))
            {
                collision.gameObject.GetComponent<AudioSource>().Play();
                collision.gameObject.GetComponent<ConeCastExample>().fezMerda=true;
                // A stressCount of 0 also makes ConeCastExample keep fezMerda set on every step
                // that follows.
                collision.gameObject.GetComponent<ConeCastExample>().stressCount=0;
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);
                Destroy(this.gameObject);
            }
            else if (!collision.gameObject.CompareTag("Player1"))
            {
                if(collision.gameObject.GetComponent<AudioSource>()!=null){
                    collision.gameObject.GetComponent<AudioSource>().Play();
                }
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
        else if (instantiatedBy == "Player2")
        {
            if (collision.gameObject.tag == "Player1")
            {
                collision.gameObject.GetComponent<AudioSource>().Play();
                collision.gameObject.GetComponent<Player1>().playerLife -= 1;
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity).GetComponent<Rigidbody2D>().velocity = transform.right * rb.velocity.magnitude / divider;
                Destroy(this.gameObject);
            }
            else if (collision.gameObject.tag == "Pillow")
            {

                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity).GetComponent<Rigidbody2D>().velocity = transform.right * rb.velocity.magnitude / divider;
                Destroy(this.gameObject, 0.5f);
            }
            else if (collision.gameObject.CompareTag("Mom"))
            {
                collision.gameObject.GetComponent<AudioSource>().Play();
                collision.gameObject.GetComponent<ConeCastExample>().fezMerda=true;
                collision.gameObject.GetComponent<ConeCastExample>().stressCount=0;
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);
                Destroy(this.gameObject);
            }
            else if (!collision.gameObject.CompareTag("Player2"))
            {
                if(collision.gameObject.GetComponent<AudioSource>()!=null){
                    collision.gameObject.GetComponent<AudioSource>().Play();
                }
                Instantiate(particles, new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity);
                Destroy(this.gameObject);
            }
        }

    }

    /// <summary>
    /// Must be called before the pillow's first collision. Shoot.Fire passes the shooter's tag.
    /// </summary>
    public void setInstantiated(string parent)
    {
        this.instantiatedBy = parent;
    }
}
