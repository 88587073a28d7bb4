using UnityEngine;

public class CameraSetupForestLevel : MonoBehaviour {

    public ChasePlayerCamera cam;

	// Use this for initialization
	void Start () {
        // The player starts unlocked in this level.
        Manager.isPlayerLocked = false;
    }
}
