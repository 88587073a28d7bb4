using UnityEngine;

/// <summary>
/// Awards points once, when the watched Health first reaches zero or below.
/// </summary>
public class AddPoints : MonoBehaviour
{
    public int points;
    public Health health;

    public bool doNotCountAsEnemy;

    bool isDead;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The isDead latch stops points being added again on later frames while health stays at or
        // below zero.
        if (isDead)
            return;
        if (health.health <= 0)
        {
            isDead = true;

            if (doNotCountAsEnemy)
                Manager.AddPointsNotAsEnemy(points);
            else
                Manager.AddPoints(points);
        }
    }
}
