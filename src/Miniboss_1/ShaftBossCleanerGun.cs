using UnityEngine;

/// <summary>
/// While started, fires bulletGO at bulletSpeed every shotDelayMax seconds. A right gun uses its
/// own rotation, and any other gun fires at a fixed 180 degrees.
/// </summary>
public class ShaftBossCleanerGun : MonoBehaviour
{
    int numberOfShotsCurrent;
    public float shotDelayMax;
    public float bulletSpeed;
    public float shotDelayCurrent;
    public bool started;
    public bool right;
    public GameObject bulletGO;

    void Shoot()
    {
        Quaternion fireRotation = transform.rotation;

        if(!right)
        {
            fireRotation = Quaternion.Euler(0, 0, 180);
        }

        GameObject go = Instantiate(bulletGO, transform.position, fireRotation);

        go.GetComponent<EnemyBulletSelfAngled>().selfGuidedAtSpawn = false;
        go.GetComponent<EnemyBulletSelfAngled>().SetSpeed(bulletSpeed);
    }

    void Update()
    {
        if (started)
        {
            shotDelayCurrent += Time.deltaTime;
            if (shotDelayCurrent >= shotDelayMax)
            {
                // The timer resets to 0 and drops any overshoot, so with shotDelayMax 0.5 the
                // shots come about 0.5 s apart plus up to one frame.
                shotDelayCurrent = 0;
                Shoot();
            }
        }
    }
}
