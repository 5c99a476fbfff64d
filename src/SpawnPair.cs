/*
 * Holds one set of spawn points: spawn1 and spawn2 for the players and spawn3 for the mom.
 */
using UnityEngine;

public class SpawnPair : MonoBehaviour
{

    public Transform spawn1;
    public Transform spawn2;
    public Transform spawn3;

}
