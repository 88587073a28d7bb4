/*
 * Drops the object at speed until it reaches yImpactPos and snaps it to exactly that height. From
 * then on it keeps both guns started.
 */
using UnityEngine;

public class ShaftBossCleaner : MonoBehaviour
{
    Vector2 pos;
    public float speed;
    public float yImpactPos;
    public float firingChangeDelayMax;
    public float firingTimeMax;
    bool moving;
    bool fireLeft;
    bool firing;
    float firingChangeDelayCurrent;
    float firingTimeCurrent;
    public ShaftBossCleanerGun laserLeft;
    public ShaftBossCleanerGun laserRight;
    int firingCounterMax;
    int firingCounterCurrent;
    void Start()
    {
        moving = true;
    }

    void Update()
    {
        if (moving)
        {
            pos = transform.position;
            pos.y -= speed * Time.deltaTime;
            transform.position = pos;

            if (transform.position.y <= yImpactPos)
            {
                pos.y = yImpactPos;
                moving = false;
                transform.position = pos;
            }
        }
        else
        {
            // Set every frame after landing; the guns fire only while started is true.
            laserLeft.started = true;
            laserRight.started = true;
        }
    }
}
