/*
 * Holds a stage's collectable and player spawn transforms and returns their world positions as new
 * lists, read when called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Stage : MonoBehaviour
{
    public List<Transform> CollectableSpawnPoints;
    public List<Transform> PlayerSpawnPoints;

    public List<Vector3> GetCollectableSpawnPoints()
    {
        return CollectableSpawnPoints.Select(x => x.position).ToList();
    }

    public List<Vector3> GetPlayerSpawnPoints()
    {
        return PlayerSpawnPoints.Select(x => x.position).ToList();
    }
}
