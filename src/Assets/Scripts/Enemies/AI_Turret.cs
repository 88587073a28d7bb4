/*
 * Runs a walking gunner through timed states. It waits still for stillTimeMax, then waits
 * shootingTimeMax and fires once, then stays idle until ReadyForWalk starts a leftward walk that
 * ends in still again. The component starts disabled, is enabled when it becomes visible and is
 * destroyed when it becomes invisible. FullStop sets stopped, which turns any later walk request
 * into the still state. At zero health, Update freezes the animator and shows the death sprite.
 */
using UnityEngine;

public class AI_Turret : MonoBehaviour
{
    public SpriteRenderer spRenderer;
    public Sprite deathSprite;
    Animator anim;

    Health health;

    public float shootingTimeMax;
    public float walkTimeMax;
    public float stillTimeMax;
    public float speed;

    public float shootingTimeMaxNormal;
    public float shootingTimeMaxEasy;

    float shootingTime;
    float walkTimeCurrent;
    float stillTimeCurrent;
    public GameObject bulletPrefab;

    public Transform shootingPos;
    public bool stopped;
    bool walk, shoot, still;
    Vector2 pos;


    void Start()
    {
        SetDifficulty();
        still = true;
        // Update stays off until OnBecameVisible turns it back on.
        this.enabled = false;
        anim = GetComponent<Animator>();
        health = GetComponent<Health>();
    }
    private void SetDifficulty()
    {
        {
            // Hard has no case, so on Hard shootingTimeMax keeps its Inspector value.
            switch (Manager.difficulty)
            {
                case Difficult.Easy:
                    shootingTimeMax = shootingTimeMaxEasy;
                    break;
                case Difficult.normal:
                    shootingTimeMax = shootingTimeMaxNormal;
                    break;
            }
        }
    }
    void OnBecameVisible()
    {
        this.enabled = true;
    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    public void ReadyForWalk()
    {
        walk = true;
    }
    public void FullStop()
    {
        stopped = true;
        still = true; stillTimeCurrent = 0; walk = false; shoot = false;
        shootingTime = 0;
        anim.SetBool("Walk", false);

    }
    void Shoot()
    {
        anim.SetTrigger("Shoot");
        GameObject bullet;
        Quaternion rot = transform.rotation;
        // Only exact scales of 1 and -1 are handled. Scale 1 spawns the bullet rotated 180
        // degrees, and scale -1 keeps the turret's rotation but mirrors the bullet.
        if (transform.localScale.x == 1)
        {
            rot = Quaternion.Euler(0, 0, 180);
        }
        bullet = Instantiate(bulletPrefab, shootingPos.position, rot);
        bullet.GetComponent<EnemyBulletThick>().selfGuidedAtSpawn = false;
        if (transform.localScale.x == -1)
        {
            bullet.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // There is no dead flag here, so the death sprite is reapplied and every state is skipped
        // on each frame.
        if (health.health <= 0)
        {
            anim.enabled = false;
            spRenderer.sprite = deathSprite;
            return;
        }
        // The flags are separate and are checked in the order walk, shoot, still. When still
        // finishes it sets shoot, which starts counting on the next frame.
        if (walk)
        {
            // A stopped turret turns a pending walk into still, which then leads back into
            // shooting.
            if (stopped)
            {
                walk = false;
                still = true;
            }
            else
            {
                anim.SetBool("Walk", true);
                pos = transform.position;
                pos.x -= speed * Time.deltaTime;
                transform.position = pos;
                walkTimeCurrent += Time.deltaTime;
                // The walk timer resets only when a walk finishes, so a walk that is interrupted
                // keeps its elapsed time.
                if (walkTimeCurrent >= walkTimeMax)
                {
                    walkTimeCurrent = 0;
                    walk = false;
                    anim.SetBool("Walk", false);
                    still = true;
                }
            }

        }
        if (shoot)
        {
            shootingTime += Time.deltaTime;
            if (shootingTime >= shootingTimeMax)
            {
                Shoot();
                shootingTime = 0f;
                shoot = false;

            }
        }
        if (still)
        {
            anim.SetBool("Still", true);
            stillTimeCurrent += Time.deltaTime;
            if (stillTimeCurrent >= stillTimeMax)
            {
                anim.SetBool("Still", false);
                still = false;
                stillTimeCurrent = 0;
                shoot = true;
            }
        }
    }
}
