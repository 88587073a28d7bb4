/*
 * A camera-rule checkpoint in the level. Once rendered, it compares the player's position with
 * xZone or yZone each frame. When a checked condition passes, it pushes freeze, heading, spawn and
 * block settings to ChasePlayerCamera, optionally moves the camera and changes screen size,
 * activates triggerGO and destroys itself.
 */
using UnityEngine;

public class CameraDot : MonoBehaviour
{
    public bool xFreeze, yFreeze,
                checkX, checkYPlus, checkYMinus,
                changePos, changePosYOnly, ySpawnMoveUp, block;

    public bool changeToBiggerScreen;
    public bool changeToSmallerScreen;

    public float yHeading,
                xZone, yZone,

                 newScreenSizeX,
                 newScreenSizeY,

                 cameraSpeed;
    public Vector3 pos;

    public GameObject triggerGO;

    // Use this for initialization
    void Start()
    {
        // Disabling stops Update until OnBecameVisible re-enables it, so the zone checks only
        // start once a camera has rendered this object.
        enabled = false;
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    void SetNewRules()
    {
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(xFreeze);
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(yFreeze);

        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYHeading(yHeading);

        Camera.main.GetComponent<ChasePlayerCamera>().ySpawnMoveUp = ySpawnMoveUp;

        Camera.main.GetComponent<ChasePlayerCamera>().blocked = block;

        if (changePos || changePosYOnly)
        {
            Camera.main.GetComponent<ChasePlayerCamera>().SetPosition(pos, changePosYOnly, cameraSpeed);
        }

        if (triggerGO != null)
        {
            triggerGO.SetActive(true);
        }

        if (changeToBiggerScreen)
        {
            // Several checks can pass in one Update while Destroy is deferred to the end of the
            // frame. Clearing the flag keeps the screen size from switching twice.
            changeToBiggerScreen = false;
            Camera.main.GetComponent<ChangeScreenSize>().Change(false);
        }

        if (changeToSmallerScreen)
        {
            changeToSmallerScreen = false;
            Camera.main.GetComponent<ChangeScreenSize>().Change(true);
        }

        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (checkX)
        {
            if (Manager.player.transform.position.x > xZone)
            {
                SetNewRules();
                Debug.Log("X cond: playerX - " + Manager.player.transform.position.x + ". Trigger x: " + xZone);
            }
        }

        if (checkYPlus)
        {
            if (Manager.player.transform.position.y > yZone)
            {
                SetNewRules();
            }
        }

        if (checkYMinus)
        {
            if (Manager.player.transform.position.y < yZone)
            {
                SetNewRules();
            }
        }
    }
}
