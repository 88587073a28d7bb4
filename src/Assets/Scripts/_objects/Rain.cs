/*
 * Spawns a RainDrop every spawnDelay seconds at a random X between leftPos and rightPos, at the
 * fixed height spawnYPos. Each drop gets random speeds and width, and the delay is recomputed from
 * rainController.
 */
using UnityEngine;

public class Rain : MonoBehaviour
{
	//scripts
	public RainController rainController;

	public Transform leftPos;
	public Transform rightPos;

	public float spawnDelay;
	public float spawnDelayMax;

	public float spawnYPos;

	public float randomSpeedxMin;
	public float randomSpeedxMax;

	public float randomSpeedyMin;
	public float randomSpeedyMax;

	public float randomWidthMin;
	public float randomWidthMax;
	private float delayCurrent;

	public GameObject rainDrop;

	// Use this for initialization
	void Start ()
	{

	}

	void SpawnDrop()
	{
		Vector3 _pos = new Vector3 (Random.Range (leftPos.position.x, rightPos.position.x), spawnYPos, 0);
		Instantiate (rainDrop, _pos, transform.rotation).GetComponent<RainDrop> ().SetMeUp (Random.Range (randomSpeedxMin, randomSpeedxMax), Random.Range (randomSpeedyMin, randomSpeedyMax),Random.Range(randomWidthMin,randomWidthMax));
	}

	// Update is called once per frame
	void Update ()
	{
		delayCurrent += Time.deltaTime;
		if (delayCurrent >= spawnDelay) {
			delayCurrent = 0;
			SpawnDrop ();
			// The inspector value of spawnDelay applies only until the first drop. For example,
			// spawnDelayMax 0.1, currentPos 0.5 and multiplyer 2 give 0.1 + 0.1 × 1 = 0.2 s.
			spawnDelay = spawnDelayMax + spawnDelayMax * rainController.currentPos * rainController.multiplyer;
		}
	}
}
