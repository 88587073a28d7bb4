/*
 * Turret that, once on screen, shoots a bullet aimed at the player each time timeMax seconds of
 * unpaused play pass, with timeMax chosen by difficulty in Start. Start also disables the
 * component, so Update stays idle until OnBecameVisible enables it. Leaving the view destroys the
 * object.
 */
using UnityEngine;

public class AI_Turret_Underground : MonoBehaviour
{
    public float timeMaxEasy;
    public float timeMaxNormal;
    public float timeMaxHard;

    private float timeCurrent;
    private float timeMax;
    public GameObject bulletPrefab;
    public Transform shootPos;

    private Animator anim;

    void Start()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                timeMax = timeMaxEasy;
                break;
            case Difficult.normal:
                timeMax = timeMaxNormal;
                break;
            case Difficult.Hard:
                timeMax = timeMaxHard;
                break;
        }
        anim = GetComponent<Animator>();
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

    public float GetTimeMax()
    {
        return timeMax;
    }

    public float GetCurrentTime()
    {
        return timeCurrent;
    }

    private void Shoot()
    {
        Vector3 difference = Manager.player.transform.position - shootPos.position;
        // A difference of (-2, 2) gives Atan2 = 135 degrees, so the bullet's X axis points at the
        // player.
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        anim.SetTrigger("Up");
        Instantiate(bulletPrefab, shootPos.position, Quaternion.Euler(0, 0, rotationZ));
    }

    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        timeCurrent += Time.deltaTime;
        if (timeCurrent >= timeMax)
        {
            // Resetting to 0 drops the overshoot: with timeMax 1 and 0.3 s frames, a shot comes
            // every 4 frames (1.2 s).
            timeCurrent = 0f;
            Shoot();
        }
    }
}
