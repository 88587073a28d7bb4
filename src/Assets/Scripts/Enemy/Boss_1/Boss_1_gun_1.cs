/*
 * Fires a bullet prefab leftward every shootingDealyMax seconds with a random impulse between
 * minBulletForce and maxBulletForce. The force range can be overridden and restored from outside.
 * Nothing happens until boss.activated.
 */
using UnityEngine;

public class Boss_1_gun_1 : MonoBehaviour
{
    private Animator anim;

    public GameObject bulletPrefab;
    public Transform shootingPos;
    public float shootingDealyMax;
    public float startDelay;

    public float minBulletForce;
    public float maxBulletForce;
    private float minBulletForceDefault;
    private float maxBulletForceDefault;

    private float shootingDealyCurrent;

    public AI_BOSS_1 boss;

    // Start is called before the first frame update
    void Start()
    {
        // Starting the timer at startDelay makes the first shot come earlier. Example: max 2,
        // startDelay 0.5 fires first after 1.5 s.
        shootingDealyCurrent = 0 + startDelay;
        anim = GetComponent<Animator>();
        minBulletForceDefault = minBulletForce;
        // These defaults are the values RestoreDefaultBulletForce returns to.
        maxBulletForceDefault = maxBulletForce;
    }

    public void RestoreDefaultBulletForce()
    {
        minBulletForce = minBulletForceDefault;
        maxBulletForce = maxBulletForceDefault;
    }

    public void Shoot()
    {
        var inst = Instantiate(bulletPrefab, shootingPos.position, shootingPos.rotation);
        inst.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Random.Range(minBulletForce, maxBulletForce), ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        if (!boss.activated)
        {
            return;
        }

        shootingDealyCurrent += Time.deltaTime;
        if (shootingDealyCurrent >= shootingDealyMax)
        {
            Shoot();
            shootingDealyCurrent = 0;
            // Shoot is true only on the frame a bullet fires and false on the others.
            anim.SetBool("Shoot", true);
        }
        else
        {
            anim.SetBool("Shoot", false);
        }
    }
}
