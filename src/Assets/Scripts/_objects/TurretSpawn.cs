/*
 * After delayMax seconds, replaces itself with a turretArmed copy at the same place and rotation,
 * mirrored on x when backward is set.
 */
using UnityEngine;

public class TurretSpawn : MonoBehaviour
{
    public float delayMax;
    public bool backward;
    public GameObject turretArmed;

    private float delayCurrent;

    void Update()
    {
        delayCurrent += Time.deltaTime;
        if (delayCurrent >= delayMax)
        {
            GameObject _turret = Instantiate(turretArmed, transform.position, transform.rotation);
            if (backward)
            {
                // Replaces the copy's scale outright with (-1, 1, 1).
                _turret.transform.localScale = new Vector3(-1, 1, 1);
            }
            Destroy(gameObject);
        }
    }
}
