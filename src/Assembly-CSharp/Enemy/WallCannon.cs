/*
 * Enemy that fires from two muzzles on independent timers once it has been seen. Start picks
 * bullet speed and both intervals from the global difficulty, caches Health and disables the
 * component, so Update only runs after OnBecameVisible, and leaving view destroys the object. Each
 * Update, unless the game is paused or health is at or below zero, advances both timers. A timer
 * that reaches its interval calls Shoot and restarts from zero.
 */
using UnityEngine;

public class WallCannon : MonoBehaviour
{

    Health health;

    public Animator anim1;
    public Animator anim2;

    float shootingTimeMax1;
    public float shootingTimeMax1Hard;
    public float shootingTimeMax1Normal;
    public float shootingTimeMax1Easy;

    float shootingTimeMax2;
    public float shootingTimeMax2Hard;
    public float shootingTimeMax2Normal;
    public float shootingTimeMax2Easy;

    float bulletSpeed;
    public float bulletSpeedEasy;
    public float bulletSpeedNormal;
    public float bulletSpeedHard;

    float shootingTimeCurrent1;
    float shootingTimeCurrent2;

    public GameObject bulletPrefab;

    public Transform shootingPos1;
    public Transform shootingPos2;

    // Use this for initialization
    void Start()
    {
        SetDifficulty();
        health = GetComponent<Health>();

        // Starting timer 1 at a tenth of its interval brings its first shot forward: with a 2 s
        // interval it fires after 1.8 s, while timer 2 waits its full interval.
        shootingTimeCurrent1 = shootingTimeMax1 * 0.1f;

        enabled = false;
    }

    // SETS DIFFICULTY OF ENEMY IN ACCOR TO GLOBAL DIFFICULTY LEVEL
    void SetDifficulty()
    {
        // Only the three listed levels assign values; any other leaves speed and both intervals at
        // zero.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                bulletSpeed = bulletSpeedEasy;
                shootingTimeMax1 = shootingTimeMax1Easy;
                shootingTimeMax2 = shootingTimeMax2Easy;
                break;
            case Difficult.normal:
                bulletSpeed = bulletSpeedNormal;
                shootingTimeMax1 = shootingTimeMax1Normal;
                shootingTimeMax2 = shootingTimeMax2Normal;
                break;
            case Difficult.Hard:
                bulletSpeed = bulletSpeedHard;
                shootingTimeMax1 = shootingTimeMax1Hard;
                shootingTimeMax2 = shootingTimeMax2Hard;
                break;
        }
    }

    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Shoot(Vector3 _pos, bool _first)
    {
        if (_first)
        {
            anim1.SetBool("Shoot", true);
        }
        else
        {
            anim2.SetBool("Shoot", true);
        }

        Quaternion rot = transform.rotation;
        // An x scale of exactly 1 turns the bullet to 180 degrees on z; any other scale keeps the
        // cannon's own rotation.
        if (transform.localScale.x == 1f)
        {
            rot = Quaternion.Euler(0f, 0f, 180f);
        }
        GameObject newBullet = Instantiate(bulletPrefab, _pos, rot);
        EnemyBulletSelfAngled temp = newBullet.GetComponent<EnemyBulletSelfAngled>();
        temp.selfGuidedAtSpawn = false;
        temp.SetSpeed(bulletSpeed);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Manager.GetPauseState()) return;

        if (health.health <= 0)
        {
            return;
        }

        shootingTimeCurrent1 += Time.deltaTime;
        if (shootingTimeCurrent1 >= shootingTimeMax1)
        {
            // Muzzle 1 passes false, so its shot sets anim2's Shoot flag, and muzzle 2's shot sets
            // anim1's.
            Shoot(shootingPos1.position, false);
            shootingTimeCurrent1 = 0f;
        }
        shootingTimeCurrent2 += Time.deltaTime;
        if (shootingTimeCurrent2 >= shootingTimeMax2)
        {
            Shoot(shootingPos2.position, true);
            shootingTimeCurrent2 = 0f;
        }
    }
}
