/*
 * Holds a reference to a spawned child object and has no behaviour of its own.
 */
using UnityEngine;

public class SpawnerShaft : MonoBehaviour
{
    public GameObject spawnedChild;
}
