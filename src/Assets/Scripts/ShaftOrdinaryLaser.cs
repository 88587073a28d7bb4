/*
 * A laser that cycles forever through a passive wait, a warm-up with particles and opening hole
 * animations, and an active phase with the laser object on, then closes and repeats. Update
 * advances the phases through the passivePhase, fireAfterTime and activePhase flags, calling Fire,
 * FireLaser and StopFire at each change. Unless visibilityRuledByParent is set, it stays disabled
 * until it first becomes visible and destroys itself once it leaves the view.
 */
using UnityEngine;

public class ShaftOrdinaryLaser : MonoBehaviour
{
    public GameObject laser;
    public Animator holeLeft;
    public Animator holeRight;

    public float timeActiveMax;
    public float timePassiveMax;
    /// <summary>
    /// Being public, its serialized value is where the first passive countdown begins.
    /// </summary>
    public float timePassiveCurrent;
    public float warmingTimeMax;
    private float timeActiveCurrent;
    private float warmingTimeCurrent;

    private bool passivePhase;
    private bool fireAfterTime;
    private bool activePhase;

    public bool visibilityRuledByParent;

    public float timePassiveMaxNormal;
    public float timePassiveMaxEasy;

    public ParticleSystem particles;

    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        passivePhase = true;
        if (!visibilityRuledByParent)
            enabled = false;
    }

    /// <summary>
    /// Only Easy and normal replace timePassiveMax; other difficulties keep the component's value.
    /// </summary>
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                timePassiveMax = timePassiveMaxEasy;
                break;
            case Difficult.normal:
                timePassiveMax = timePassiveMaxNormal;
                break;
        }
    }

    private void OnBecameVisible()
    {
        if(!visibilityRuledByParent)
            enabled = true;
    }

    private void OnBecameInvisible()
    {
        if (!visibilityRuledByParent)
            Destroy(gameObject);
    }

    public void Fire()
    {
        particles.Play();
        holeLeft.SetTrigger("Fire");
        holeRight.SetTrigger("Fire");
        fireAfterTime = true;
    }
    public void FireLaser()
    {
        laser.SetActive(true);
    }

    private void StopFire()
    {
        particles.Stop();
        laser.SetActive(false);
        holeLeft.SetTrigger("Close");
        holeRight.SetTrigger("Close");
        fireAfterTime = false;
        warmingTimeCurrent = 0;
    }

    private void Update()
    {
        if (passivePhase)
        {
            // One full cycle lasts timePassiveMax plus warmingTimeMax plus timeActiveMax: values
            // of 2, 0.5 and 1 give a laser every 3.5 seconds, lit for 1.
            timePassiveCurrent += Time.deltaTime;
            if (timePassiveCurrent >= timePassiveMax)
            {
                timePassiveCurrent = 0;
                Fire();
                passivePhase = false;
            }
        }
        else
        {
            if (fireAfterTime)
            {
                warmingTimeCurrent += Time.deltaTime;
                if(warmingTimeCurrent >= warmingTimeMax)
                {
                    warmingTimeCurrent = 0;
                    fireAfterTime = false;
                    FireLaser();

                    activePhase = true;
                }
            }

            // This is checked in the same frame FireLaser runs, so the active timer starts
            // counting immediately.
            if (activePhase)
            {
                timeActiveCurrent += Time.deltaTime;
                if(timeActiveCurrent >= timeActiveMax)
                {
                    timeActiveCurrent = 0;
                    StopFire();
                    passivePhase = true;
                    activePhase = false;
                }
            }
        }
    }
}
