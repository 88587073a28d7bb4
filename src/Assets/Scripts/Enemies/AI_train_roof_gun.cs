/*
 * Runs a stationary roof gun that is disabled until it becomes visible. It then fires a bullet
 * every shootingTimeMax seconds while alive and not paused. On death it freezes its animator and
 * disables all child colliders, once.
 */
using UnityEngine;

public class AI_train_roof_gun : MonoBehaviour
{
    public Animator anim;

    Health health;

    public float shootingTimeMax;
    public float bulletSpeed;

    public float shootingDelayMaxNormal;
    public float shootingDelayEasy;

    float shootingTime;
    public GameObject bulletPrefab;

    public Transform shootingPos;

    bool dead;

    void Start()
    {
        this.enabled = false;
        SetDifficulty();
        anim = GetComponent<Animator>();
        health = GetComponent<Health>();
        // SetDifficulty has already run, so this uses the difficulty's interval. With
        // shootingTimeMax = 2, the timer starts at 1 and the first shot comes 1 second after
        // enabling.
        shootingTime = shootingTimeMax * 0.5f;
        
    }
    void OnBecameVisible()
    {
        this.enabled = true;
    }
    private void SetDifficulty()
    {
        {
            // Hard has no case, so on Hard the Inspector value of shootingTimeMax stays in effect.
            switch (Manager.difficulty)
            {
                case Difficult.Easy:
                    shootingTimeMax = shootingDelayEasy;
                    break;
                case Difficult.normal:
                    shootingTimeMax = shootingDelayMaxNormal;
                    break;
            }
        }
    }

    public void DisableColliders()
    {
        Collider2D[] colliders = GetComponentsInChildren<Collider2D>();
        foreach (Collider2D col in colliders)
        {
            col.enabled = false;
        }
    }
    private void ShootAnimEnd()
    {
        anim.SetBool("Shooting", false);
    }
    void Shoot()
    {
        anim.SetBool("Shooting", true);
        Quaternion rot = transform.rotation;
        // Only an exact x scale of 1 rotates the bullet 180 degrees. Any other scale fires with
        // the gun's own rotation.
        if (transform.localScale.x == 1)
        {
            rot = Quaternion.Euler(0, 0, 180);
        }
        Instantiate(bulletPrefab, shootingPos.position, rot);

    }
    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        if (health.health <= 0)
        {
            // The dead flag keeps the shutdown from repeating, while the return still stops
            // shooting on every later frame.
            if (!dead)
            {
                dead = true;
                anim.enabled = false;
                DisableColliders();
            }

            return;
        }
        shootingTime += Time.deltaTime;
        if(shootingTime >= shootingTimeMax)
        {
            Shoot();
            shootingTime = 0f;
        }
    }
}
