/*
 * Turret that, while on screen, turns its gun toward the player every unpaused frame and fires a
 * bullet along that angle each time shootingDelayMax seconds accumulate. Start sets the delay by
 * difficulty and disables the component until OnBecameVisible enables it. Going off screen
 * destroys it.
 */
using UnityEngine;

public class AI_Turret_Round : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform gun;
    public Transform shootingPos;

    public float angleToTarget;

    public float shootingDelayMax;
    public float shootingDelayMaxNormal;
    public float shootingDelayMaxEasy;
    private float shootingDelayCurrent;

    void Start()
    {
        SetDifficulty();
        this.enabled = false;
    }

    private void SetDifficulty()
    {
        // Hard, and any other difficulty, keeps the shootingDelayMax set on the component itself.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                shootingDelayMax = shootingDelayMaxEasy;
                break;
            case Difficult.normal:
                shootingDelayMax = shootingDelayMaxNormal;
                break;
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

    void Shoot()
    {
        Instantiate(bulletPrefab, shootingPos.position, Quaternion.Euler(0, 0, angleToTarget));
    }

    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        // Aim is measured from the turret's own position, not from shootingPos, and Shoot reuses
        // this angle.
        Vector3 difference = Manager.player.transform.position - transform.position;
        angleToTarget = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        gun.rotation = Quaternion.Euler(0, 0, angleToTarget);

        shootingDelayCurrent += Time.deltaTime;
        if (shootingDelayCurrent >= shootingDelayMax)
        {
            Shoot();
            shootingDelayCurrent = 0f;
        }
    }
}
