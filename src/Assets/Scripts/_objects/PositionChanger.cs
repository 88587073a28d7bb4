/*
 * While O or P is held, moves the camera rig through ChasePlayerCamera.Teleport and the player to
 * one of two preset position pairs.
 */
using UnityEngine;

public class PositionChanger : MonoBehaviour
{

	public GameObject cameras;
	public GameObject player;
	public Vector3 pos1Camera;
	public Vector3 pos1Player;
	public Vector3 pos2Camera;
	public Vector3 pos2Player;


	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, not just on the press.
		if (Input.GetKey ("o")) {
			cameras.GetComponent<ChasePlayerCamera> ().Teleport (pos1Camera);
			player.transform.position = pos1Player;
		}
		if (Input.GetKey ("p")) {
			cameras.GetComponent<ChasePlayerCamera> ().Teleport (pos2Camera);
			player.transform.position = pos2Player;
		}
	}
}
