/*
 * Opens the pause menu when the Start key is pressed during play, showing the cursor while paused
 * and hiding it otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IngameMenuCall : MonoBehaviour
{
    public GameObject menuHolder, defaultSelectedButton;

    // Start is called before the first frame update
    void Start()
    {
        menuHolder.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            Cursor.visible = true;
            return;
        }

        if (!menuHolder.activeSelf && ControlManager.controlManager.GetKeyStart())
        {
            Manager.SetPauseOn();

            menuHolder.SetActive(true);
            // Clearing the selection first makes the default button receive selection even if it
            // was still selected from an earlier pause.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButton);

        }
        else
        {
            Cursor.visible = false;
        }
    }
}
