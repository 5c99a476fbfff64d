/*
 * Moves the second player by setting its Rigidbody2D velocity from the Horizontal2 and Vertical2
 * axes each frame, and turns it to face the way it moves. While playerLife is 0 or less, it
 * reports death to GameManager.PlayerDead using its GameObject name.
 */
using UnityEngine;

public class Player2 : MonoBehaviour
{

    public float playerSpeed = 20.0f;
    public int playerLife;
    public GameManager gameManager;
    private Rigidbody2D myRigidBody;

    void OnEnable()
    {
        myRigidBody = this.gameObject.GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only sets the first life. Later rounds take theirs from GameManager.fullLife.
        playerLife = 5;
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalAxis = Input.GetAxis("Horizontal2");
        float verticalAxis = Input.GetAxis("Vertical2");

        Vector3 movement = new Vector3(horizontalAxis, verticalAxis, 0.0f);

        // Velocity is overwritten every frame, so any other change to it lasts at most until the
        // next frame.
        myRigidBody.velocity = movement * playerSpeed;

        // Checked every frame. RestartRound refilling the life is what ends the calls to Dead.
        if (playerLife <= 0)
        {
            Dead();

        }
    }

    private void LateUpdate()
    {
        // The 1.5 threshold keeps the last facing while the player is nearly still, instead of
        // turning toward a tiny or zero vector.
        if (myRigidBody.velocity.magnitude > 1.5f)
        {
            transform.right = myRigidBody.velocity.normalized;
        }
    }
    void Dead()
    {
        gameManager.PlayerDead(this.name);

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "PlayerBullet")
        {
            // A PlayerBullet hit costs one life and removes the bullet.
            playerLife--;
            Destroy(collision.gameObject);
        }
    }
}
