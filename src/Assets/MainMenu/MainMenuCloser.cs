/*
 * Closes this menu object and lifts the pause when the start key is pressed while the object is
 * active.
 */
using UnityEngine;

public class MainMenuCloser : MonoBehaviour {


	void Start () {
		
	}
	
	void Update () {
        if (ControlManager.controlManager.GetKeyStart())
        {
            if (gameObject.activeSelf)
            {
                Manager.SetPauseOff();
                gameObject.SetActive(false);
            }
        }
	}
}
