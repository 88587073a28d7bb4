/*
 * Cycles a laser gun through aiming, recharging, and firing. Aiming turns it toward the player for
 * aimingTimeMax. Recharging lights pairs of lights over rechargingTimeMax. Firing shows the beam
 * and heating for fireTimeMax, then aiming resumes. The starting state comes from the inspector
 * flags.
 */
using UnityEngine;

public class Boss_1_gun_2 : MonoBehaviour
{
    public float maxAllowedLowAngle;
    public float maxAllowedUpAngle;

    public Quaternion _targetQuaternion;

    public Vector2 upperPos;
    public Vector2 lowerPos;

    public float rechargingTimeMax;
    public float speed;
    public float fireTimeMax;
    public float aimingTimeMax;

    public float rechargingTimeCurrent;
    public float fireTimeCurrent;
    public float aimingTimeCurrent;

    public bool recharging;
    public bool aiming;
    public bool firing;

    public GameObject[] lights;
    public GameObject heating;
    public GameObject laserBeam;

    public float targetAngle;

    public AI_BOSS_1 boss;

    void Start()
    {
        SetLightOff();
    }

    void LookAtPlayer()
    {
        Vector3 vectorToTarget = Manager.player.transform.position - transform.position;
        vectorToTarget.Normalize();
        // Subtracting 180 rotates the transform so its local left axis points at the player.
        targetAngle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg - 180;
        _targetQuaternion = Quaternion.Euler(0f, 0f, targetAngle);       
        // speed is degrees per frame, with no Time.deltaTime scaling.
        Quaternion angleResult = Quaternion.RotateTowards(transform.rotation, _targetQuaternion, speed);
        // The turn is applied only when the resulting z angle (0–360) lies outside the open range
        // between maxAllowedLowAngle and maxAllowedUpAngle.
        if (!(angleResult.eulerAngles.z < maxAllowedUpAngle) || !(angleResult.eulerAngles.z > maxAllowedLowAngle))
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, _targetQuaternion, speed);
        }
    }

    /// <summary>
    /// _progress is elapsed seconds; lights needs at least six entries. Example: rechargingTimeMax
    /// 3 lights pair two after 1 s and pair three after 2 s.
    /// </summary>
    void ChargingLights(float _progress)
    {
        lights[0].SetActive(true);
        lights[1].SetActive(true);
        if (_progress > rechargingTimeMax / 3)
        {
            lights[2].SetActive(true);
            lights[3].SetActive(true);
        }

        if (_progress > rechargingTimeMax / 3 * 2)
        {
            lights[4].SetActive(true);
            lights[5].SetActive(true);
        }
    }

    void SetLightOff()
    {
        foreach (GameObject v in lights)
        {
            v.SetActive(false);
        }
    }

    void StartFiring()
    {
        laserBeam.SetActive(true);
        heating.SetActive(true);
    }

    void EndFiring()
    {
        laserBeam.SetActive(false);
        heating.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!boss.activated)
        {
            return;
        }

        // The blocks run in order, so entering firing here also advances its timer this same
        // frame; entering recharging from aiming waits a frame.
        if (recharging)
        {
            ChargingLights(rechargingTimeCurrent);
            rechargingTimeCurrent += Time.deltaTime;
            if (rechargingTimeCurrent > rechargingTimeMax)
            {
                SetLightOff();
                rechargingTimeCurrent = 0;
                recharging = false;
                aiming = false;
                firing = true;
                StartFiring();
            }
        }

        if (aiming)
        {
            LookAtPlayer();

            aimingTimeCurrent += Time.deltaTime;
            if (aimingTimeCurrent > aimingTimeMax)
            {
                aimingTimeCurrent = 0;
                recharging = true;
                aiming = false;
                firing = false;
            }
        }

        if (firing)
        {
            fireTimeCurrent += Time.deltaTime;
            if (fireTimeCurrent > fireTimeMax)
            {
                fireTimeCurrent = 0;                
                EndFiring();
                firing = false;
                aiming = true;
                recharging = false;
            }
        }
        
    }
}
