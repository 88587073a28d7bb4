/*
 * Retires this object in two stages once StopBoss is called. StopBoss reconfigures the main
 * camera's ChasePlayerCamera and arms a waiting stage. During that stage, Update spawns four
 * pushers once after timeToSpawnKillerMax seconds and ends the stage after waitTillStopMax
 * seconds. The second stage fades the sprite's alpha from 1 by speed per second and destroys this
 * object when the alpha reaches zero.
 */
using UnityEngine;

public class BaseMidBossStopper : MonoBehaviour
{
    public Transform midPosBack;
    public Transform lowPosBack;
    public Transform topPosBack;
    public Transform endTopPosBack;

    public GameObject goPusher;

    public GameObject ivisibleSpawnerUp;
    public GameObject invisibleSpawnerDown;

    public SpriteRenderer spriteRenderer;
    public float speed;
    public float waitTillStopMax;
    public float timeToSpawnKillerMax;

    public float pusherSpeed;

    bool stopping;
    bool waiting;
    bool pusherSpawned;

    float currentColor;
    float waitTillStopCurrent;
    float timeToSpawnKillerCurrent;

	void Start ()
    {
        currentColor = 1;
	}
	

    public void StopBoss ()
    {
        // Each call looks up the camera component again, and all four calls assume Camera.main
        // carries ChasePlayerCamera.
        Camera.main.GetComponent<ChasePlayerCamera> ().ChangeXFreeze (false);

        Camera.main.GetComponent<ChasePlayerCamera> ().ChangeYFreeze (true);
        Camera.main.GetComponent<ChasePlayerCamera> ().ChangeYHeading (1);
        Camera.main.GetComponent<ChasePlayerCamera> ().ySpawnMoveUp = false;
        stopping = true;
        waiting = true;

    }

    void SpawnPusher ()
    {

        // Every pusher takes lowPosBack's rotation and gets pusherSpeed written into its
        // BaseMidBossLaser, which goPusher must carry.
        GameObject pusherLow = Instantiate (goPusher, lowPosBack.position, lowPosBack.rotation);
        pusherLow.GetComponent<BaseMidBossLaser> ().speed = pusherSpeed;
        GameObject pusherMid = Instantiate (goPusher, midPosBack.position, lowPosBack.rotation);
        pusherMid.GetComponent<BaseMidBossLaser> ().speed = pusherSpeed;
        GameObject pusherTop = Instantiate (goPusher, topPosBack.position, lowPosBack.rotation);
        pusherTop.GetComponent<BaseMidBossLaser> ().speed = pusherSpeed;
        GameObject pusherEndTop = Instantiate (goPusher, endTopPosBack.position, lowPosBack.rotation);
        pusherEndTop.GetComponent<BaseMidBossLaser> ().speed = pusherSpeed;

        ivisibleSpawnerUp.SetActive (true);
        invisibleSpawnerDown.SetActive (true);
    }

    void Update ()
    {
        if (stopping)
        {
            if (waiting)
            {
                // Both timers advance in the same frames. Because the spawn check sits inside the
                // waiting stage, pushers appear only if timeToSpawnKillerMax is no larger than
                // waitTillStopMax.
                if (!pusherSpawned)
                {
                    timeToSpawnKillerCurrent += Time.deltaTime;
                    if (timeToSpawnKillerCurrent >= timeToSpawnKillerMax)
                    {
                        SpawnPusher ();
                        pusherSpawned = true;
                    }
                }

                waitTillStopCurrent += Time.deltaTime;
                if (waitTillStopCurrent >= waitTillStopMax)
                {
                    waiting = false;
                }
            }
            else
            {

                currentColor -= Time.deltaTime * speed;
                // Example: a speed of 0.5 takes alpha from 1 to 0 in 2 seconds. The return skips
                // the colour write on the frame the object is destroyed.
                if (currentColor <= 0)
                {
                    Destroy (gameObject);
                    return;
                }

                spriteRenderer.material.color = new Color (1,1,1, currentColor);
            }
        }
    }
}
