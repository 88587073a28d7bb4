/*
 * Runs a timed boss intro. At Start it rolls the music off. After delayBeforeStartMax seconds it
 * plays the source, shakes the camera, sets ChasePlayerCamera.inAction and saves the camera
 * position. After a further lifeTimeMax seconds it restores that position, clears the flag,
 * activates triggerGO, switches to boss music and destroys itself.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour
{
    public bool xFreeze, yFreeze;

    public float lifeTimeMax, delayBeforeStartMax;
    float lifeTimeCurrent, delayBeforeStartCurrent;

    public GameObject triggerGO;

    public MusicController music;

    Vector3 originalPosition;

    bool init;

    public AudioSource source;

    // Use this for initialization
    void Start()
    {
        if (music != null)
        {
            music.RollOff();
        }
    }

    void ProperInit()
    {
        originalPosition = Camera.main.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!init)
        {
            delayBeforeStartCurrent += Time.deltaTime;

            if (delayBeforeStartCurrent > delayBeforeStartMax)
            {
                source.Play();
                Camera.main.GetComponent<ChasePlayerCamera>().Shake(2);

                ChasePlayerCamera.inAction = true;
                // The position is saved after the shake has been requested, so the restore later
                // returns the camera to where it was at this moment.
                ProperInit();

                init = true;
            }
        }
        else
        {
            lifeTimeCurrent += Time.deltaTime;

            if (lifeTimeCurrent > lifeTimeMax)
            {
                Camera.main.transform.position = originalPosition;
                ChasePlayerCamera.inAction = false;

                if (triggerGO != null)
                {
                    triggerGO.SetActive(true);
                }

                if (music != null)
                {
                    music.ChangeMusicToBoss();
                }

                Destroy(gameObject);
            }
        }
    }
}
