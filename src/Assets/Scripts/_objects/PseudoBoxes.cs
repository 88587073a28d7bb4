/*
 * Stays disabled until a camera first sees it. After that, once its X is within lenghtToCam of the
 * main camera, it spawns the explosion and turret prefabs, gives the turret's TurretSpawn
 * startDelay, and destroys itself.
 */
using UnityEngine;

public class PseudoBoxes : MonoBehaviour
{
    public float lenghtToCam;

    public float startDelay;

    public GameObject explosions;
    public GameObject turretUnarmed;

    void Start()
    {
        this.enabled = false;
    }

    public void OnBecameVisible()
    {
        this.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The gap is signed, so a box at or to the left of the camera also triggers.
        if((transform.position.x - Camera.main.transform.position.x) <= lenghtToCam)
        {
            Instantiate(explosions, transform.position, transform.rotation);
            Instantiate(turretUnarmed, transform.position, transform.rotation).GetComponent<TurretSpawn>().delayMax = startDelay;
            Destroy(gameObject);
        }
    }
}
