/*
 * Shows or hides an area made of VisibilityTrigger children. SetVisible(true) hides each child's
 * fog sprite, moves it to z 3 and activates its enemies; SetVisible(false) reverses this and uses
 * z 1. The area starts hidden, and PlayerLeaveArea hides it only when no child still reports the
 * player inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlackFog : MonoBehaviour
{
    List<VisibilityTrigger> listOfTriggers;

    void Start ()
    {
        listOfTriggers = new List<VisibilityTrigger> ();
        SetupTriggers ();
        SetVisible (false);
    }

    void SetupTriggers ()
    {
        // Only direct children are gathered, and a child without VisibilityTrigger adds null to
        // the list.
        foreach (Transform child in this.transform)
        {
            listOfTriggers.Add (child.GetComponent<VisibilityTrigger> ());
        }
    }

    void SetVisible (bool _status)
    {
        foreach (VisibilityTrigger tr in listOfTriggers)
        {
            tr.GetComponent<SpriteRenderer>().enabled = !_status;
            // Sorting order is forced to 25 on every call, whichever way visibility goes.
            tr.GetComponent<SpriteRenderer> ().sortingOrder = 25;

            if (_status)
            {
                tr.transform.position = new Vector3 (tr.transform.position.x, tr.transform.position.y, 3);
            }
            else
            {
                tr.transform.position = new Vector3 (tr.transform.position.x, tr.transform.position.y, 1);
            }

            tr.SetAllEnemiesActive (_status);
        }
    }

    bool IsRoomVisible ()
    {
        foreach (VisibilityTrigger tr in listOfTriggers)
        {
            if (tr.isPlayerInRoom)
            {
                return true;
            }
        }
        return false;
    }

    public void PlayerLeaveArea ()
    {
        if (!IsRoomVisible ())
            SetVisible (false);

    }

    public void PlayerEnterArea ()
    {
        SetVisible (true);
    }
}
