/*
 * Registers Interact as this object's Interactor delegate. On the first interaction it swaps the
 * message screen for the ordinary one, and on every interaction it pauses the game and shows note
 * on the player display.
 */
using UnityEngine;

public class ComputerDisplay : MonoBehaviour
{
    public bool isReaded = false;
    public GameObject messageDisplay;
    public GameObject ordinaryDisplay;
    public string note;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Interactor>().myDelegate = Interact;
        // The ordinary screen stays hidden until the note has been read once.
        ordinaryDisplay.SetActive(false);
    }
    public void Interact(GameObject _go)
    {

        if (!isReaded)
        {
            isReaded = true;
            ordinaryDisplay.SetActive(true);
            messageDisplay.SetActive(false);
        }
        Manager.SetPauseOn();

        Manager.playerDisplay.gameObject.SetActive(true);
        Manager.playerDisplay.ReadNote(note);
    }
}
