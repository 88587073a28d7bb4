/*
 * A turret that stays disabled until its renderer becomes visible, then fires angled bullets at an
 * interval chosen by difficulty. It destroys itself when it leaves the view. startDelay is the
 * fraction of the interval already filled in the timer, so the first shot can come early.
 */
using UnityEngine;

public class ForestTowerGun : MonoBehaviour
{
    [SerializeField]
    public float shootDelayEasy;
    public float shootDelayNormal;
    public float shootDelayHard;
    public float startDelay;
    public float shootAngle;

    private float shootDelayCurrent;
    private  float shootDelayMax; 
    public GameObject bulletPrefab;
    public Transform shootPos1;

    private Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                shootDelayMax = shootDelayEasy;
                break;
            case Difficult.normal:
                shootDelayMax = shootDelayNormal;
                break;
            case Difficult.Hard:
                shootDelayMax = shootDelayHard;
                break;
        }
        // With shootDelayMax 2 and startDelay 0.75, the timer starts at 1.5, so the first shot
        // comes 0.5 s after the script is enabled.
        shootDelayCurrent = shootDelayMax * startDelay;
        anim = GetComponent<Animator>();
        // Update does not run while the script is disabled, and OnBecameVisible is the only place
        // that turns it back on.
        enabled = false;
    }

    private void OnBecameInvisible()
    {
       Destroy(gameObject);
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void Shoot()
    {
        anim.SetTrigger("Fire");
        // The bullet prefab must carry EnemyBulletSelfAngled. It spawns rotated shootAngle degrees
        // about Z, with selfGuidedAtSpawn turned off.
        Instantiate(bulletPrefab, shootPos1.position, Quaternion.Euler(0, 0, shootAngle)).GetComponent<EnemyBulletSelfAngled>().selfGuidedAtSpawn = false;
    }

    // Update is called once per frame
    void Update()
    {
        shootDelayCurrent += Time.deltaTime;
        if(shootDelayCurrent >= shootDelayMax)
        {
            shootDelayCurrent = 0f;
            Shoot();
        }
    }
}
