/*
 * Throws grenades to the left on a timer. Each throw spawns the prefab and sets its gravity scale,
 * its velocity to (−throwPowerX, throwPowerY) and its sorting order. The timer starts at
 * startShootingDelay, so the first throw comes after about attackDelayMax − startShootingDelay
 * seconds. Paused frames do not advance the timer.
 */
using UnityEngine;

public class GrenadeThrowerInvis : MonoBehaviour
{
    [SerializeField]
    public float attackDelayMax;
    private float attackDelayCurrent;
    public GameObject grenade;
    public float throwPowerX;
    public float throwPowerY;
    public float gravityScale;
    public float startShootingDelay;
    public int grenadeOrderInLayer;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        attackDelayCurrent = startShootingDelay;
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                // Easy and normal lengthen the inspector interval by 2 and 1 s and fix the
                // horizontal power at 3. Hard has no case and keeps the inspector values. For
                // example, attackDelayMax 3 becomes 5 on Easy and 4 on normal.
                attackDelayMax = attackDelayMax + 2f;
                throwPowerX = 3f;
                break;
            case Difficult.normal:
                attackDelayMax = attackDelayMax +1f;
                throwPowerX = 3f;
                break;
        }
    }

    private void Shoot()
    {

       
        var ins = Instantiate(grenade, transform.position, Quaternion.identity);
        ins.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        ins.GetComponent<Rigidbody2D>().velocity = new Vector2(throwPowerX * -1f, throwPowerY);
        ins.GetComponent<SpriteRenderer>().sortingOrder = grenadeOrderInLayer;
    }
    void Update()
    {
        if (Manager.GetPauseState()) { return; }

        attackDelayCurrent += Time.deltaTime;
        // The comparison is strict, and the timer resets to 0 after each throw.
        if (attackDelayCurrent > attackDelayMax)
        {
            Shoot();
            attackDelayCurrent = 0f;
        }
    }
}
