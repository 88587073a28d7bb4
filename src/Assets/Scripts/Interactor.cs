/*
 * Shows a description while the player stands in this trigger and invokes the assigned delegate
 * with the player object when Up is pressed there outside pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interactor : MonoBehaviour
{
    public string description;
    public delegate void Del(GameObject _go);

    public Interactor.Del myDelegate;

    public void Interact(GameObject _go)
    {
        // Does nothing when no delegate is assigned.
        myDelegate?.Invoke(_go);
    }

    //The player at the interactor sees its description and uses it with the Up key
    private bool playerNear, upHeld;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerNear = true;
            Manager.playerMessage.GetComponent<Text>().text = description;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerNear = false;
            Manager.playerMessage.GetComponent<Text>().text = "";
        }
    }

    private void Update()
    {
        bool up = ControlManager.controlManager.GetKeyUp();
        // Fires only on the frame Up goes from released to pressed; upHeld updates every frame, so
        // holding Up while entering does not trigger.
        if (playerNear && up && !upHeld && !Manager.GetPauseState())
        {
            Interact(Manager.player);
        }
        upHeld = up;
    }
    
}
