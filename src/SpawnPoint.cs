/*
 * Holds a spawn kind and a set of waypoint transforms.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public Enums.Spawn spawn;
    public Transform[] wayPoints;

}
