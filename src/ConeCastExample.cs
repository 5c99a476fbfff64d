/*
 * Gives the mom a sight cone and a stress meter. Each physics step, ConeCastAll collects the
 * colliders in a cone ahead along transform.right. Once fezMerda is set, seeing Player1 or Player2
 * calls GameManager.MomCatch. Seeing a Pillow costs one stressCount per cooldown, and seeing a
 * BrokenObject sets fezMerda directly. stressCount reaching 0 also sets fezMerda, and the
 * flip-flop images light up as the count falls. GameManager.RestartRound and PillowCollision both
 * write fezMerda and stressCount from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ConeCastExample : MonoBehaviour
{
    public float radius;
    public float depth;
    public float angle;
    public bool fezMerda = false;
    public GameManager gameManager;
    public Image flipFlopRed;
    public Image flipFlopOrange;
    public Image flipFlopYellow;

    /// <summary>
    /// The number of seconds that relax waits before it clears isOnCooldown.
    /// </summary>
    private int stressCooldown = 2;
    /// <summary>
    /// Starts at 4 and is set back to 4 by GameManager each round. A count of 3 lights yellow, 2
    /// lights orange, 1 lights red, and 0 sets fezMerda.
    /// </summary>
    public int stressCount = 4;
    private Physics2D physics;
    private bool isOnCooldown;
    // Start is called before the first frame update
    void Start()
    {
        fezMerda = false;
        flipFlopRed.enabled = false;
        flipFlopOrange.enabled = false;
        flipFlopYellow.enabled = false;
    }

    void FixedUpdate()
    {
        RaycastHit2D[] cone = ConeCastExtension.ConeCastAll(physics, transform.position, radius, transform.right, depth, angle);
        
        if (cone.Length > 0)
        {
            for (int i = 0; i < cone.Length; i++)
            {
                // fezMerda is read for each hit in turn. A BrokenObject found earlier in the same
                // array therefore lets later player hits in this step call MomCatch.
                if (fezMerda)
                {
                    // Either player tag leads to the same round restart through
                    // GameManager.MomCatch.
                    if (cone[i].transform.tag.Equals("Player1")) { gameManager.MomCatch(); }
                    else if (cone[i].transform.tag.Equals("Player2")) { gameManager.MomCatch(); }
                }
                else if (cone[i].transform.tag.Equals("Pillow")) 
                {
                    // However many pillows are in view, stress drops by at most one point per
                    // stressCooldown seconds, and it stops at 0.
                    if (!isOnCooldown && stressCount>0) 
                    {
                        stressCount-=1;
                        isOnCooldown = true;
                        StartCoroutine(relax());
                    }
                }
                else if (cone[i].transform.tag.Equals("BrokenObject")) 
                { 
                    fezMerda = true;
                    flipFlopRed.enabled = true;
                }
            }
        }
        
        // Runs every step after the scan. Images are only switched on here, so earlier colours
        // stay lit: at a count of 1, yellow, orange and red are all enabled.
        if(stressCount == 0){ 
            fezMerda = true ; 
            flipFlopRed.enabled = true;
        }
        else if(stressCount == 1)
        {
            flipFlopRed.enabled = true;
        }
        else if(stressCount == 2)
        {
            flipFlopOrange.enabled = true;
        }
        else if(stressCount == 3)
        {
            flipFlopYellow.enabled = true;
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the cooldown pauses while Time.timeScale is 0.
    /// </summary>
    public IEnumerator relax(){
        yield return new WaitForSeconds(stressCooldown);
        isOnCooldown=false;
    }
}
/// <summary>
/// Narrows a 2D circle cast down to the hits whose contact point lies within coneAngle degrees of
/// direction.
/// </summary>
public static class ConeCastExtension
{
    public static RaycastHit2D[] ConeCastAll(
        this Physics2D physics,
        Vector3 origin,
        float maxRadius,
        Vector3 direction,
        float maxDistance,
        float coneAngle)
    {
        // Get the updated center location
        RaycastHit2D[] circleCastHits = Physics2D.CircleCastAll((origin - new Vector3(0, 0, maxRadius)), maxRadius, direction, maxDistance);
        List<RaycastHit2D> coneCastHits=new List<RaycastHit2D>();
        if(circleCastHits.Length>0)
        {
            for(int i = 0; i < circleCastHits.Length; i++)
            {
                // Hits on objects without a Renderer are skipped entirely and never reach the cone
                // test. Hits on objects that have one get their material tinted white.
                if (circleCastHits[i].collider.gameObject.GetComponent<Renderer>() != null)
                {
                circleCastHits[i].collider.gameObject.GetComponent<Renderer>().material.color = Color.white;

                Vector3 heading = (Vector3)circleCastHits[i].point - origin;

                // Vector3.Angle returns 0 to 180, so coneAngle works as a half-angle: 45 accepts
                // points up to 45 degrees on either side of direction.
                float angle = Vector3.Angle(direction, heading);

                if (angle < coneAngle)
                {
                    coneCastHits.Add(circleCastHits[i]);
                }
                }

            }
            
        }

        // Empty when nothing lies inside the cone.
        return coneCastHits.ToArray();
    }
}
