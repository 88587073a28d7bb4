using UnityEngine;

public class RegistratorNote : MonoBehaviour
{
    private void Awake()
    {
        Manager.playerNote = this;
        gameObject.SetActive(false);
    }

    //Shows the page named as the note (a child of the Note root)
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
