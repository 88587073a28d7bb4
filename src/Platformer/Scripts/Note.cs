/*
 * Registers Interact with the Interactor on the same object. When Interactor invokes it, the game
 * is paused and the player note view is shown with this note's name.
 */
using UnityEngine;

public class Note : MonoBehaviour
{
	[Header("Is this last note in this level?")]
	public bool isOver;
	[Header("Paste Note name here from Inspector from Manager>Note root")]
	public string note;


	void Start()
	{
		this.transform.GetComponent<Interactor>().myDelegate = Interact;
	}

	public void Interact(GameObject _go)
	{
		Manager.SetPauseOn();
		Manager.playerNote.gameObject.SetActive(true);
		Manager.playerNote.ReadNote(note);
	}
}
