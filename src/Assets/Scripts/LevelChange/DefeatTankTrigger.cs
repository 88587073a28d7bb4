/*
 * A post-boss sequence that locks the player on Start. After waitingTimeMax seconds it shows the
 * fanfares and the label. An external EndFanfares call then auto-walks the player right through an
 * emulated key in FixedUpdate. When the camera passes cameraStopPos, the camera is frozen and the
 * door rises. After lifeTimeMax more seconds, stats are saved under "Level_Shaft", the emulated
 * key is released and the trigger destroys itself.
 */
using UnityEngine;

public class DefeatTankTrigger : MonoBehaviour
{
    public float waitingTimeMax;
    public float lifeTimeMax;
    public float cameraStopPos;
    public float playerStopPos;
    public float doorSpeed;

    private float lifeTimeCurrent;
    private float waitingTimeCurrent;

    private bool moving;
    private bool waitingBossExplosionEnds;
    private bool fanfaresEnds;
    private bool cameraStopped;
    private bool doorOpening;

    private Vector2 doorPos;

    public GameObject door;
    public GameObject fanfares;
    public GameObject label;
    public GameObject cameraBorder;

    public void EndFanfares()
    {
        // A Unity object converts to bool as "exists", so this activates the border whenever it is
        // assigned.
        cameraBorder.SetActive(cameraBorder);
        fanfaresEnds = true;
        moving = true;
    }

    void Start()
    {
        waitingBossExplosionEnds = true;
        moving = false;
        Manager.isPlayerLocked = true;
    }
    
    void Update()
    {
        if (waitingBossExplosionEnds)
        {
            waitingTimeCurrent += Time.deltaTime;
            if (waitingTimeCurrent > waitingTimeMax)
            {
                fanfares.SetActive(true);
                label.SetActive(true);
                waitingBossExplosionEnds = false;
            }
        }
        else
        {
            if (fanfaresEnds)
            {
                if (!cameraStopped)
                {
                    // The camera is frozen on both axes once, then the next branch starts counting
                    // lifeTimeMax.
                    if (Camera.main.transform.position.x > cameraStopPos)
                    {
                        Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(true);
                        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(true);
                        cameraStopped = true;
                        doorOpening = true;
                    }
                }
                else
                {
                    lifeTimeCurrent += Time.deltaTime;
                    if (lifeTimeCurrent > lifeTimeMax)
                    {
                        Statisctic.SavePlayerStats("Level_Shaft");
                        // Clearing moving as well stops FixedUpdate from pressing the key again
                        // before the object is gone.
                        ControlManager.controlManager.isKeyRightEmulated = false;
                        moving = false;
                        Destroy(gameObject);
                    }
                }
            }
            // This sits outside the fanfare branch, so the door keeps rising while the exit timer
            // runs, until it passes y 6.
            if (doorOpening)
            {
                doorPos = door.transform.position;
                doorPos.y += Time.deltaTime * doorSpeed;
                door.transform.position = doorPos;
                if (doorPos.y > 6)
                {
                    doorOpening = false;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (moving)
        {
            // Set every physics step while moving, so the emulated right key stays held down.
            ControlManager.controlManager.isKeyRightEmulated = true;
        }
    }

}
