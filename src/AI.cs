/*
 * Moves a NavMeshAgent between wayPoints picked at random. Each frame it steers toward waypoint i
 * until it is within distance of it, then draws a new index.
 */
using UnityEngine.AI;
using UnityEngine;

public class AI : MonoBehaviour
{
    NavMeshAgent navMeshAgent;
    public Transform[] wayPoints;
    public float distance;
    public int i;
    public int _i;

    // Start is called before the first frame update
    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        i = Random.Range(0, wayPoints.Length);
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, wayPoints[i].position) >= distance)
        {
            navMeshAgent.SetDestination(wayPoints[i].position);
        }
        else
        {
            _i = i;
            i = Random.Range(0, wayPoints.Length);
            // A single reroll, so the same waypoint can still be chosen twice in a row, most often
            // when there are only a few waypoints.
            if (i == _i)
            {
                i = Random.Range(0, wayPoints.Length);
            }
        }
    }
}
