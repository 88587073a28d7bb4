/*
 * Wall-mounted target that opens and closes on a timer and drops a weapon when destroyed. It stays
 * disabled from Start until it becomes visible, and it is destroyed when it leaves view. Unless
 * the game is paused, Update first checks health: at zero or below it spawns the drop, remains,
 * explosion and sound, then destroys itself. Otherwise it alternates states, starting closed,
 * opening after closeTimeMax seconds and closing after openTimeMax, and mirrors the state into the
 * animator's Open bool.
 */
using UnityEngine;

public class WeaponOnWall : MonoBehaviour
{
    public Health health;

    public GameObject explosion;
    public GameObject corpses;
    public GameObject soundOfExplosion;
    public GameObject randomWeapon;

    BoxCollider2D boxCollider2D;

    public float openTimeMax;
    public float closeTimeMax;
    float openTimeCurrent;
    float closeTimeCurrent;

    public Animator anim;

    bool open;

    // Use this for initialization
    void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        enabled = false;
    }

    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Switching the collider off and on decides whether the target can be hit;
    /// WeaponOnWallOperator forwards these calls.
    /// </summary>
    public void SetImmortal()
    {
        boxCollider2D.enabled = false;
    }
    public void SetMortal()
    {
        boxCollider2D.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState()) return;

        // TURNS OFF WEAPON ON WALL IF IT IS DESTROYED
        if (health.health <= 0)
        {
            Instantiate(randomWeapon, transform.position, transform.rotation);
            Instantiate(corpses, transform.position, transform.rotation);
            Instantiate(explosion, transform.position, transform.rotation);
            Instantiate(soundOfExplosion, transform.position, transform.rotation);
            Destroy(gameObject);
            return;
        }

        if (open)
        {
            openTimeCurrent += Time.deltaTime;
            if (openTimeCurrent >= openTimeMax)
            {
                openTimeCurrent = 0f;
                open = false;
                anim.SetBool("Open", false);
            }
        }
        else
        {
            closeTimeCurrent += Time.deltaTime;
            if (closeTimeCurrent >= closeTimeMax)
            {
                closeTimeCurrent = 0f;
                open = true;
                anim.SetBool("Open", true);
            }
        }
    }
}
