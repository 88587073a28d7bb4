using UnityEngine;

public class RainController : MonoBehaviour
{
	public float multiplyer;
	public float currentPos;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		// Camera x 420 gives (1000 - 500) / 1000 = 0.5; the value falls by 0.001 per unit of
		// camera x.
		currentPos = (1000-(Camera.main.transform.position.x + 80))/1000;
	}
}
