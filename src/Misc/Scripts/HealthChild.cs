/*
 * Passes damage to a Health, using the one on this object when none is assigned, multiplied by a
 * factor that starts at 1.
 */
using UnityEngine;

public class HealthChild : MonoBehaviour
{
    public Health health;
    private int multiplier = 1;

    void Awake()
    {
        if (health == null)
        {
            health = GetComponent<Health>();
        }
    }

    public void SetMultiplier(int _multiplier)
    {
        multiplier = _multiplier;
    }

    /// <summary>
    /// The hit point is ignored; for example, 5 damage with a multiplier of 2 takes 10 health
    /// either way.
    /// </summary>
    public void Damage(int _amount, Vector3 _point)
    {
        Damage(_amount);
    }

    public void Damage(int _amount)
    {
        health.Damage(_amount * multiplier);
    }
}
