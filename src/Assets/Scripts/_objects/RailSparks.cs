/*
 * Enabled only after first becoming visible, then follows the static SparkeSpawner. After each
 * time SparkeSpawner.activeNow turns on, the first frame pos1 reaches SparkeSpawner.currentPos it
 * restarts particlesGO1, switches the lights on for lightTimeMax and raises the object by upSize
 * for upTimeMax. pos2 independently restarts particlesGO2. Both are re-armed only while activeNow
 * is false.
 */
using UnityEngine;

public class RailSparks : MonoBehaviour
{
	public ParticleSystem particlesGO1;
	public ParticleSystem particlesGO2;
	public Transform pos1;
	public Transform pos2;

	private bool readyToShoot1;
	private bool readyToShoot2;

	private bool up;

	private bool lighted;

	public float upTimeMax;
    public float upSize;
	public float lightTimeMax;

	Vector2 defaultPos;
	Vector2 currentPos;

	private float upTimeCurrent;

	private float lightTimeCurrent;

	public GameObject lights;

	// Use this for initialization
	void Start ()
	{
		lighted = false;
		lights.SetActive (false);
		this.enabled = false;
		// The rest and raised positions are captured once here and reused for every burst.
		defaultPos = transform.position;
		currentPos = defaultPos;
		currentPos.y += upSize;
	}

	void OnBecameVisible()
	{
		this.enabled = true;
	}
		
	// Update is called once per frame
	void Update ()
	{
		if (lighted) {
			lightTimeCurrent += Time.deltaTime;
			if (lightTimeCurrent >= lightTimeMax) {
				lightTimeCurrent = 0;
				lighted = false;
				lights.SetActive (false);
			}
		}
		if (up) {
			upTimeCurrent += Time.deltaTime;
			if(upTimeCurrent >= upTimeMax)
			{
				up = false;
				upTimeCurrent = 0;
				transform.position = defaultPos;
			}
		}
		if (SparkeSpawner.activeNow) {
			// Fires once per activation: readyToShoot1 is cleared here and set again only in the
			// else branch.
			if (readyToShoot1 && pos1.position.x >= SparkeSpawner.currentPos) {
				lighted = true;
				lights.SetActive (true);
				readyToShoot1 = false;
				// Stop followed by Play restarts the burst even if the previous one is still
				// emitting.
				particlesGO1.GetComponent<ParticleSystem> ().Stop ();
				particlesGO1.GetComponent<ParticleSystem> ().Play ();

				up = true;
				transform.position = currentPos;
			}
			if (readyToShoot2 && pos2.position.x >= SparkeSpawner.currentPos) {
				readyToShoot2 = false;
				particlesGO2.GetComponent<ParticleSystem> ().Stop ();
				particlesGO2.GetComponent<ParticleSystem> ().Play ();
			}
		} else {
			readyToShoot1 = true;
			readyToShoot2 = true;
		}
	}
}
