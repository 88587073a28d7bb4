/*
 * While ai_basic is aggro, fires bursts of grenades straight down from the first child's position.
 * The cycle waits reloadTimeMax, then fires one grenade every shortDelayMax seconds up to
 * numberOfGrenadesInShootMax. One further delay then resets both counters and starts the reload
 * again. Between shots within a burst, the grenade sprite (the first child's first child) slides
 * from a raised point down to its launch point.
 */
using UnityEngine;

public class AI_TopGun : MonoBehaviour
{
    private AI_basic ai_basic;
    public float reloadTimeMax;
    public float shortDelayMax;
    public float grenadeSpeed;
    public int numberOfGrenadesInShootMax;
    private int numberOfGrenadesInShootCurrent;
    private float shortDelayCurrent;
    private float reloadTimeCurrent;
    public GameObject projectile;
    Vector3 spawnPos;
    Transform grenadeSprite;
    private Vector2 grenadeSpriteStartPos, grenadeSpriteEndPos, grenadeSpriteCurrentPos;
    public float grenadeSpriteHeight;
    void Start()
    {
        ai_basic = GetComponent<AI_basic>();
        // The spawn point is cached once, so later movement of the object does not move where
        // grenades appear.
        spawnPos = transform.GetChild(0).transform.position;
        grenadeSprite = transform.GetChild(0).GetChild(0).transform;
        grenadeSpriteEndPos = grenadeSprite.position;
        grenadeSpriteStartPos = grenadeSpriteEndPos;
        // The start position sits grenadeSpriteHeight above the sprite's resting place, and the
        // slide ends at that resting place.
        grenadeSpriteStartPos.y += grenadeSpriteHeight;
        grenadeSpriteCurrentPos = grenadeSpriteStartPos;
    }
    private void Shoot()
    {
        GameObject go = Instantiate(projectile, spawnPos, Quaternion.identity);
        // With two int arguments, Random.Range returns an int from 20 to 39.
        go.GetComponent<Rigidbody2D>().AddTorque(Random.Range(20, 40));
        go.GetComponent<Rigidbody2D>().AddForce(Vector2.down * grenadeSpeed, ForceMode2D.Impulse);
    
    }
    private void MoveToLaunchPos()
    {
        // InverseLerp clamps to between 0 and 1, so the sprite runs from the raised start to the
        // end over one short delay. With shortDelayMax = 1 and shortDelayCurrent = 0.5, it sits
        // halfway.
        grenadeSpriteCurrentPos.y = Mathf.Lerp(grenadeSpriteStartPos.y, grenadeSpriteEndPos.y, Mathf.InverseLerp(0,shortDelayMax, shortDelayCurrent));
        grenadeSprite.position = grenadeSpriteCurrentPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (ai_basic.aggred)
        {

            reloadTimeCurrent += Time.deltaTime;
            if (reloadTimeCurrent >= reloadTimeMax)
            {
                //short Delay
                shortDelayCurrent += Time.deltaTime;
                // Before the burst's first grenade the counter is 0, so the sprite is not moved
                // during that first delay.
                if (numberOfGrenadesInShootCurrent > 0)
                {
                    MoveToLaunchPos();
                }
                if(shortDelayCurrent > shortDelayMax)
                {

                    shortDelayCurrent = 0;
                    numberOfGrenadesInShootCurrent++;
                    // With a maximum of 3, intervals 1 to 3 each fire a grenade and the 4th
                    // interval resets. That gives a burst of 3 followed by one extra short delay
                    // before reloading.
                    if(numberOfGrenadesInShootCurrent <= numberOfGrenadesInShootMax)
                    {
                        Shoot();
                    }
                    else
                    {
                        numberOfGrenadesInShootCurrent = 0;
                        reloadTimeCurrent = 0;
                    }
                    
                }

            }
        }
    }
}
