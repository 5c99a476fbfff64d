/*
 * Handles a player's ranged and melee input through its Animator. A trigger axis above 0.1 sets
 * the Ranged trigger and starts a cooldown. TrowPillow fires along transform.right at
 * defaultBulletSpeed through Fire, but Update never calls it. bulletCooldown clears isOnCooldown
 * and the Animator's Cooldown flag after cooldown seconds. Start begins one such cooldown, so
 * nothing fires at first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public Rigidbody2D bullet2D;
    public float cooldown = 5f;
    public float defaultBulletSpeed = 50f;
    /// <summary>
    /// The name of the input axis read for the ranged attack.
    /// </summary>
    public string trigger;
    /// <summary>
    /// The name of the input button read for the melee attack.
    /// </summary>
    public string melee;
    public bool isPlayer;

    private bool isOnCooldown;
    private PolygonCollider2D meleeCollider;
    private Animator playerAnimationController;
    // Start is called before the first frame update
    void Start()
    {
        // Starts locked, so neither a shot nor a melee trigger is possible for the first cooldown
        // seconds.
        isOnCooldown = true;
        StartCoroutine(bulletCooldown());
        meleeCollider = this.gameObject.GetComponentInChildren<PolygonCollider2D>();
        playerAnimationController = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // Holding the trigger down fires again as soon as each cooldown ends.
        if (Input.GetAxis(trigger) > 0.1f && !isOnCooldown)
        {
            Debug.Log("botao");
            playerAnimationController.SetTrigger("Ranged");
            isOnCooldown = true;
            playerAnimationController.SetBool("Cooldown",true);
            StartCoroutine(bulletCooldown());

        }

        // Melee checks isOnCooldown but never starts it, so it can be repeated on every press
        // between shots.
        if(Input.GetButtonDown(melee) && !isOnCooldown){
            playerAnimationController.SetTrigger("Meele");
        }
        
    }

    public void TrowPillow(){
        Debug.Log("AnimationEvent");
        Fire(Vector3.Normalize(transform.right), defaultBulletSpeed);
    }

    public IEnumerator bulletCooldown()
    {
        yield return new WaitForSeconds(cooldown);
        playerAnimationController.SetBool("Cooldown",false);
        isOnCooldown = false;
    }

    public void Fire(Vector3 direction, float bulletSpeed)
    {
        // The pillow spawns one unit ahead along the shooter's transform.right, whatever direction
        // is passed in.
        Rigidbody2D m_cloneProjectile = Instantiate(bullet2D, this.transform.position + transform.right, Quaternion.identity);
        // Converts the direction into a rotation about z. For example, (0,1) gives 90 degrees.
        float m_angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        m_cloneProjectile.transform.localRotation = Quaternion.AngleAxis(m_angle, Vector3.forward);

        // The prefab needs a PillowCollision. The shooter's tag decides who the pillow can damage.
        m_cloneProjectile.gameObject.GetComponent<PillowCollision>().setInstantiated(this.gameObject.tag);

        m_cloneProjectile.velocity = direction * bulletSpeed;
        // Lines transform.right up with the flight, which PillowCollision uses to push its
        // particles.
        m_cloneProjectile.transform.right = m_cloneProjectile.velocity.normalized;


    }


    /// <summary>
    /// Turns the PolygonCollider2D on for 0.25 s. It is the first one found on this object or its
    /// children.
    /// </summary>
    public IEnumerator meleeAttack()
    {
        meleeCollider.enabled = true;
        yield return new WaitForSeconds(.25f);
        meleeCollider.enabled = false;
    }
}
