/*
 * Runs a box-dropping machine with two modes selected by chasing. Reload drives to x =
 * reloadingPos and spawns a frozen box parented at spawnPos. It then lowers the box to reloadedPos
 * over reloadingTimeMax and switches to chasing. ChasePlayer drives toward the player's x and
 * drops the box when within minDistanceToPlayer, then waits attackingTimeMax before returning to
 * Reload. Nothing runs until boss.activated.
 */
using UnityEngine;

public class Boss_1_box_dropper : MonoBehaviour
{
    public GameObject box;
    public GameObject instBox;
    public Boss_1_box_Anim anim1;
    public Boss_1_box_Anim anim2;
    public Vector2 spawnPos;
    public Vector2 reloadedPos;

    /// <summary>
    /// reloading is false while driving to the reload spot and true while spawning or lowering a
    /// box; attacking is true after the drop.
    /// </summary>
    public bool chasing;
    public bool reloading;
    public bool attacking;
    public float speed;
    public float minDistanceToPlayer;
    public float heading;
    public float attackingTimeMax;

    public float reloadingPos;
    public float minDistanceToReloading;
    public float reloadingTimeMax;
    public float delayBetweenReloadingMax;

    private float attackingTimeCurrent;
    private float reloadingTimeCurrent;
    private float delayBetweenReloadingCurrent;

    private Vector2 pos;
    private Vector2 boxPos;

    public AI_BOSS_1 boss;

    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
    }

    void StartReloading()
    {
        anim1.StopSpinning();
        anim2.StopSpinning();

        reloading = true;
        reloadingTimeCurrent = 0;
        instBox = Instantiate(box, spawnPos, transform.rotation);
        // Freezing everything lets the position be set by hand while the box is lowered.
        instBox.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        instBox.transform.parent = transform;
        boxPos = instBox.transform.position;
    }

    void ChasePlayer()
    {
        // Chase
        if (instBox != null)
        {
            if (attacking)
            {
                anim1.StopSpinning();
                anim2.StopSpinning();

                attackingTimeCurrent += Time.deltaTime;
                if (attackingTimeCurrent > attackingTimeMax)
                {
                    attacking = false;
                    chasing = false;
                    attackingTimeCurrent = 0;
                }
            }
            else
            {
                // Mathf.Sign returns 1 for 0, so the machine never stands still while chasing.
                heading = Mathf.Sign(Manager.player.transform.position.x - transform.position.x);
                pos.x = transform.position.x + speed * Time.deltaTime * heading;
                transform.position = pos;
                anim1.SetSpinning(heading);
                anim2.SetSpinning(heading);

                if (Mathf.Abs(Manager.player.transform.position.x - transform.position.x) < minDistanceToPlayer)
                {
                    attacking = true;
                    attackingTimeCurrent = 0;
                    // Unparenting and freeing Y lets gravity drop the box straight down; X and
                    // rotation stay frozen.
                    instBox.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
                    instBox.transform.parent = null;
                }
            }
        } 
        else
        {
            attacking = false;
            chasing = false;
            attackingTimeCurrent = 0;
        }
    }

    void Reload()
    {
        if (reloading)
        {
            // This handles a box lost while reloading: after delayBetweenReloadingMax seconds, a
            // new one spawns.
            if (instBox == null)
            {
                delayBetweenReloadingCurrent += Time.deltaTime;
                if (delayBetweenReloadingCurrent > delayBetweenReloadingMax)
                {
                    delayBetweenReloadingCurrent = 0;
                    StartReloading();
                }
            }
            else
            {               
                reloadingTimeCurrent += Time.deltaTime;
                // progress runs 0→1 over reloadingTimeMax. Example: reloadingTimeMax 2 at 1 s puts
                // the box halfway between spawnPos.y and reloadedPos.y; x stays where it spawned.
                float progress = Mathf.InverseLerp(0, reloadingTimeMax, reloadingTimeCurrent);
                boxPos.y = Mathf.Lerp(spawnPos.y, reloadedPos.y, progress);

                if (reloadingTimeCurrent > reloadingTimeMax)
                {
                    chasing = true;
                    reloading = false;
                    attackingTimeCurrent = 0;
                    boxPos = reloadedPos;
                }
                instBox.transform.position = boxPos;
            }
        }
        else
        {
            heading = Mathf.Sign(reloadingPos - transform.position.x);
            pos.x = transform.position.x + speed * Time.deltaTime * heading;
            transform.position = pos;
            anim1.SetSpinning(heading);
            anim2.SetSpinning(heading);

            // Snapping to the exact spot keeps each box spawning from the same place.
            if (Mathf.Abs(reloadingPos - transform.position.x) < minDistanceToReloading)
            {
                // set pos
                pos.x = reloadingPos;
                transform.position = pos;
                StartReloading();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!boss.activated)
        {
            return;
        }

        if (chasing)
        {
            ChasePlayer();
        }
        else
        {
            Reload();           
        }
    }
}
