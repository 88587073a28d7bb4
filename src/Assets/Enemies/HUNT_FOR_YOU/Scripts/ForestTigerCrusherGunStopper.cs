/*
 * When this object's renderer stops being visible to every camera, clears the tiger's canSoot
 * flag.
 */
using UnityEngine;

public class ForestTigerCrusherGunStopper : MonoBehaviour
{
    public AI_Tiger_Crusher tiger;

    private void OnBecameInvisible()
    {
        tiger.canSoot = false;
    }
}
