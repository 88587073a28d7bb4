/*
 * Moves the gun holder toward the docking x and drops up to five shots as its x passes the
 * thresholds bulletPos1 to bulletPos5. Each shot halts movement for firingPauseTimeMax. Once
 * docked, the phase waits until every spawned bullet is gone, then sends bossShaft back to phase 0
 * and deactivates. listOfBullets is created only in ResetPhase, so ResetPhase must run before the
 * first shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaftBossPhase4 : MonoBehaviour
{
    public BossShaft bossShaft;
    private int currentPhase;
    private List<GameObject> listOfBullets;
    public Animator gun1, gun1Cover;
    public GameObject gunHolder;
    public GameObject bulletPrefab;
    public GameObject bulletPrefabNormal;
    public GameObject bulletPrefabEasy;
    public Transform firePos1;
    public Transform dockingPos;
    public float minDeltaToFire;
    public float speed;
    public float firingPauseTimeMax;
    public float bulletPos1, bulletPos2, bulletPos3, bulletPos4, bulletPos5;
    private float firingPauseTimeCurrent;
    private bool bulletFired1, bulletFired2, bulletFired3, bulletFired4, bulletFired5;
    private bool firingPause;
    private bool endOfBullets;
    private bool bossIsDead;

    private void Start()
    {
        SetDifficulty();
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                // The prefab is chosen once at Start. Other difficulty values keep the inspector
                // prefab.
                bulletPrefab = bulletPrefabEasy;
                break;
            case Difficult.normal:
                bulletPrefab = bulletPrefabNormal;
                break;
        }
    }

    public void ResetPhase()
    {
        listOfBullets = new List<GameObject>();
        currentPhase = 0;
        bulletFired1 = false;
        bulletFired2 = false;
        bulletFired3 = false;
        bulletFired4 = false;
        bulletFired5 = false;
        firingPause = false;
        firingPauseTimeCurrent = 0f;
        endOfBullets = false;
    }

    public void DestroyBoss()
    {
        bossIsDead = true;
    }

    private void DockRoofGun()
    {
        if (firingPause)
        {
            firingPauseTimeCurrent += Time.deltaTime;
            if (firingPauseTimeCurrent >= firingPauseTimeMax)
            {
                firingPauseTimeCurrent = 0f;
                firingPause = false;
            }
        }
        else
        {
            gunHolder.transform.position = Vector2.MoveTowards(gunHolder.transform.position, new Vector2(dockingPos.position.x, gunHolder.transform.position.y), speed * Time.deltaTime);
            // The dock check runs before the threshold checks, so shots still fire in the docking
            // frame. Any threshold the holder never reaches before docking is not fired.
            if (Mathf.Abs(dockingPos.position.x - gunHolder.transform.position.x) <= minDeltaToFire)
                currentPhase = 1;
            // Thresholds trigger when x is at or below the value, so they fire as the holder moves
            // toward lower x. Several can fire in the same frame: a move from x 5 to 3 crosses
            // both 4 and 3.5.
            if (!bulletFired1 && gunHolder.transform.position.x <= bulletPos1)
            {
                bulletFired1 = true;
                Fire();
            }
            if (!bulletFired2 &&gunHolder.transform.position.x <= bulletPos2)
            {
                bulletFired2 = true;
                Fire();
            }
            if (!bulletFired3 && gunHolder.transform.position.x <= bulletPos3)
            {
                bulletFired3 = true;
                Fire();
            }
            if (!bulletFired4 && gunHolder.transform.position.x <= bulletPos4)
            {
                bulletFired4 = true;
                Fire();
            }
            if (!bulletFired5 && gunHolder.transform.position.x <= bulletPos5)
            {
                bulletFired5 = true;
                Fire();
            }
        }
    }

    /// <summary>
    /// Each shot starts a movement pause and keeps the bullet so the end of the phase can wait for
    /// it.
    /// </summary>
    private void Fire()
    {
        firingPause = true;
        firingPauseTimeCurrent = 0f;
        gun1.SetTrigger("Fire");
        gun1Cover.SetTrigger("Fire");
        listOfBullets.Add(Instantiate(bulletPrefab, firePos1.position, firePos1.rotation));
    }

    /// <summary>
    /// The check takes two frames. One frame scans the list and sets endOfBullets, and a later
    /// frame acts on it. An empty list ends the phase on the second frame.
    /// </summary>
    private void WaitinfForBullets()
    {
        if (endOfBullets)
        {
            // Sending bossShaft to phase 0 makes the boss cycle back to its first phase.
            bossShaft.currentPhase = 0;
            bossShaft.pauseBetweenPhases = true;
            bossShaft.phaseEnabled = false;
            ResetPhase();
            gameObject.SetActive(false);
        }
        else
        {
            endOfBullets = true;
            foreach (var bullet in listOfBullets)
                if (bullet != null)
                    endOfBullets = false;
        }
    }

    private void Update()
    {
        if (bossIsDead)
            return;

        switch (currentPhase)
        {
            case 0:
                DockRoofGun();
                break;
            case 1:
                WaitinfForBullets();
                break;
        }
    }
}
