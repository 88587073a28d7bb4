/*
 * Destroys the parent LaserHolder, looked up once in Start, when this object leaves view.
 */
using UnityEngine;

public class LaserHolderDestroyer : MonoBehaviour
{
    private LaserHolder laserHolder;

    // Use this for initialization
    private void Start()
    {
        laserHolder = transform.parent.GetComponent<LaserHolder>();
    }

    private void OnBecameInvisible()
    {
        laserHolder.DestroySelf();
    }
}
