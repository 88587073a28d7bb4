/*
 * Runs the intro before the shaft boss fight as a chain of timers. The fire burns for
 * timeFireOffMax, then a help phrase appears after timeAfterFireMax. After timeAfterPhraseMax, the
 * boss logic and real hit box are enabled and this object is destroyed. Meanwhile the smoke sprite
 * fades from opaque to clear. Start hides both walls, shows the solid floor in place of the
 * jumpable one, and rolls off the music when a controller is set.
 */
using UnityEngine;

public class Shaft_boss_trigger : MonoBehaviour
{
    public float smokeDissaperSpeed;
    public SpriteRenderer somkeSR;
    public BossShaftStartEffect particles;
    public GameObject bossLogic;
    public GameObject jumpableFloor;
    public GameObject solidFloor;
    public GameObject helpPhrase;
    public GameObject leftWall;
    public GameObject rightWall;
    public GameObject hitBox;
    public GameObject tempHitBox;
    public float timeFireOffMax;
    public float timeAfterFireMax;
    public float timeAfterPhraseMax;
    bool fireActive;
    bool afterFireActive;
    bool afterPhraseActive;
    bool lerpingSmokeOff;
    float timeFireOffCurrent;
    float timeAfterFireCurrent;
    float timeAfterPhraseCurrent;
    Color smokeColor;
    // added for music change to boss
    public MusicController music;

    void Start()
    {
        smokeColor = new Color(1, 1, 1, 1);
        lerpingSmokeOff = true;
        leftWall.SetActive(false);
        rightWall.SetActive(false);
        fireActive = true;
        jumpableFloor.SetActive(false);
        solidFloor.SetActive(true);
        if(music != null)
        {
            music.RollOff();
        }
    }

    void SwitchOffFire()
    {
        particles.StopFire();
    }

    void SaySomeWords()
    {
        helpPhrase.SetActive(true);
    }

    void EnableBoss()
    {
        helpPhrase.SetActive(false);
        bossLogic.SetActive(true);
        if (music != null)
        {
            music.ChangeMusicToBoss();
        }
        hitBox.SetActive(true);
        tempHitBox.SetActive(false);
        // Destroying the trigger also ends the smoke fade if it has not finished.
        Destroy(gameObject);
    }

    void LerpSmokeOff()
    {
        // Alpha falls by smokeDissaperSpeed per second, so at 0.5 the smoke clears in 2 seconds.
        smokeColor.a -= smokeDissaperSpeed * Time.deltaTime;
        if(smokeColor.a <= 0)
        {
            smokeColor.a = 0;
            lerpingSmokeOff = false;
        }
        somkeSR.color = smokeColor;
    }

    void Update()
    {
        // Each stage's flag is set by the previous stage. Because the checks run in order, a stage
        // can hand over and start counting within the same frame.
        if (fireActive)
        {
            timeFireOffCurrent += Time.deltaTime;
            if (timeFireOffCurrent >= timeFireOffMax)
            {
                SwitchOffFire();
                fireActive = false;
                afterFireActive = true;
            }
        }
        if (afterFireActive)
        {
            timeAfterFireCurrent += Time.deltaTime;
            if (timeAfterFireCurrent >= timeAfterFireMax)
            {
                SaySomeWords();
                afterFireActive = false;
                afterPhraseActive = true;
            }
        }
        if (afterPhraseActive)
        {
            timeAfterPhraseCurrent += Time.deltaTime;
            if (timeAfterPhraseCurrent >= timeAfterPhraseMax)
            {
                EnableBoss();
            }
        }
        if (lerpingSmokeOff)
        {
            LerpSmokeOff();
        }
    }
}
