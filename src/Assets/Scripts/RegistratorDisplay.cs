using UnityEngine;

public class RegistratorDisplay : MonoBehaviour
{
    private void Awake()
    {
        Manager.playerDisplay = this;
        gameObject.SetActive(false);
    }

    //Shows the page named as the note (a child of the display root)
    public void ReadNote(string note)
    {
        foreach (Transform page in transform)
        {
            page.gameObject.SetActive(page.name == note);
        }
    }

    void Update()
    {
        if (ControlManager.controlManager.GetKeyFireDown())
        {
            gameObject.SetActive(false);
            Manager.SetPauseOff();
        }
    }
}
