/*
 * Gives 100 damage from this box's position to a Player it touches, costing the box 500 health;
 * touching objects named Floor or Laser costs 500 too.
 */
using UnityEngine;

public class Boss_box : MonoBehaviour
{
    private Health health;
    // Start is called before the first frame update
    void Start()
    {
        health = GetComponent<Health>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.GetComponent<HealthChild>().Damage(100, transform.position);
            health.Damage(500);
        }
        if(other.name == "Floor" || other.name == "Laser")
        {
            health.Damage(500);
        }
    }
}
