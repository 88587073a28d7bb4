/*
 * Holds hit points chosen by difficulty at Start, applies damage and healing, and records the
 * death type. Damage clamps health at zero and plays a hit sound at most once per 0.05 s, through
 * either the shared GlobalAudio or the local source. An immortal object takes no damage but still
 * has its death type reset.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    public bool immortal;
    public bool globalSound;
    public int health;
    public int healthMax;
    public int customNormalHealth;
    public int customEasyHealth;
    public AudioSource source;
    private float lastHitTime;
    private float currentTime;
    private DeathType deathType;
    void Start()
    {
        SetDifficulty();
    }

    /// <summary>
    /// Uses the same mapping as SetDifficulty. An unmatched difficulty pauses the editor and
    /// returns 1.
    /// </summary>
    public int GetMaxHealth()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                return customEasyHealth;
            case Difficult.normal:
                return customNormalHealth;
            case Difficult.Hard:
                return healthMax;
        }
        Debug.Break();
        Debug.Log("Returned wrong max health");
        return 1;
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                health = customEasyHealth;
                break;
            case Difficult.normal:
                health = customNormalHealth;
                break;
            case Difficult.Hard:
                health = healthMax;
                break;
        }
        // A health value left at 0 for the current difficulty is raised to 1 and logged.
        if (health == 0)
        {
            health = 1;
            Debug.Log("zero health " + gameObject);
        }
    }
    public void Heal(int _amount)
    {
        health += _amount;
        // The cap is always healthMax, the Hard value. For example, with customEasyHealth 5 and
        // healthMax 10, healing on Easy can reach 10.
        if(health > healthMax)
        {
            health = healthMax;
        }
    }

    public void SetDeathType(DeathType _deathType)
    {
        deathType = _deathType;
    }

    public DeathType GetDeathType()
    {
        return deathType;
    }

    public void Damage(int _amount)
    {
        // Every call resets the death type to normal, so SetDeathType must come after Damage for
        // another type to stick.
        deathType = DeathType.normal;
        if (!immortal)
        {
            health -= _amount;
            // Going below zero clamps health to 0 without any sound, while landing exactly on 0
            // can still play it. For example, health 3 with damage 3 gives 0 and a sound; damage 5
            // gives 0 and silence.
            if (health < 0)
            {
                health = 0;
            }
            else
            {
                // lastHitTime starts at 0, so hits within 0.05 s of level load play no sound.
                currentTime = Time.timeSinceLevelLoad - lastHitTime;

                if (source != null && currentTime >= 0.05)
                {
                    lastHitTime = Time.timeSinceLevelLoad;
                    if (globalSound)
                    {
                        Manager.globalAudio.PlaySound(source.clip);

                    }
                    else
                    {
                        source.Play();
                    }
                }
            }
        }
       
    }
}
