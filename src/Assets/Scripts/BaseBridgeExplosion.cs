/*
 * Times a bridge collapse. After changeCameraAfterDelayMax seconds it moves the chase camera to
 * pos2. After waitMax seconds it plays the sound, hides the bridge, floor and mirror, shows the
 * cover, lines up explosions and changes the camera's freezing. The exploded flag then stops
 * Update, and the object removes itself five seconds later.
 */
using UnityEngine;

public class BaseBridgeExplosion : MonoBehaviour {

	public AudioSource audioSource;

	public ChasePlayerCamera chaseCam;

	public GameObject explosionGO;

	public GameObject bridge;
	public GameObject cover;
	public GameObject floor;

	public GameObject cameraBorderLeft;
	public GameObject cameraBorderRight;

	public GameObject cameraMirror;

	public float step;
	public float yRandom;
	public float waitMax;
	public float changeCameraAfterDelayMax;

	public int numberOfSteps;

	public Vector2 pos;
	public Vector2 pos2;

	private float waitCurrent;
	private float changeCameraAfterDelayCurrent;

	private bool exploded;
	private bool cameraChanged;

	void Explode()
	{
		cameraMirror.SetActive(false);
		floor.SetActive(false);
		bridge.SetActive(false);
		cover.SetActive(true);

		// Example: pos.x 0, step 2 and numberOfSteps 3 put explosions at x 0, 2 and 4, each with y
		// jitter in ±yRandom; pos.x ends at 6.
		for (int i = 0; i < numberOfSteps; i++)
		{
			Instantiate(explosionGO, new Vector3(pos.x, pos.y + Random.Range(-yRandom, yRandom)), Quaternion.identity);
			pos.x += step;
		}

		chaseCam.ChangeXFreeze(true);
		chaseCam.ChangeYFreeze(false);
		chaseCam.ChangeYHeading(-1);
	}
	
	// Update is called once per frame
	void Update () {

		if (exploded)
			return;

		// This timer runs apart from the explosion timer; if waitMax elapses first, the early
		// return above means the camera move never happens.
		if (!cameraChanged)
		{
			changeCameraAfterDelayCurrent += Time.deltaTime;

			if(changeCameraAfterDelayCurrent >= changeCameraAfterDelayMax)
			{
				chaseCam.SetPosition(pos2, true, 0.0f);
				cameraChanged = true;
			}
		}


		waitCurrent += Time.deltaTime;

		if(waitCurrent >= waitMax)
		{
			audioSource.Play();

			exploded = true;
			Explode();

			cameraBorderLeft.SetActive(false);
			cameraBorderRight.SetActive(false);

			Destroy(gameObject, 5.0f);
		}
	}
}
