/*
 * Spawns a random explosion prefab, a sound object and optionally a corpse, then removes itself
 * and any linked object after lifeTimeMax. With neither flag set, the burst happens in Start. With
 * startAfterTime, it happens when the timer runs out. With startOnCommand, it waits for an outside
 * CommandToDestroy call, and the timer only cleans up. SetUpExplosion links the object to remove
 * and copies its scale.
 */
using UnityEngine;

public class RandomExplosion : MonoBehaviour,IDeathExplosion
{
	public GameObject soundObject;
	public AudioClip sound;

	public GameObject[] goExplosions;
    public GameObject corpses;
    /// <summary>
    /// At (-9999, -9999, -9999) no fixed corpse position is set, so corpses fall back to
    /// explosionPos or this transform.
    /// </summary>
    public Vector3 corpsesPos = new Vector3(-9999, -9999, -9999);
	public Transform explosionPos;

	private GameObject objectToDestroy;

	public int sortingLayer;

	public float lifeTimeMax;
	private float lifeTimeCurrent;

	public bool startOnCommand;
	public bool startAfterTime;

    public bool invertScale;


	public bool globalSound;

	// Use this for initialization
	void Start ()
	{
		if (!startOnCommand && !startAfterTime)
			CommandToDestroy ();
	}

	public void SetUpExplosion(GameObject _go)
	{
		objectToDestroy = _go;
		// invertScale flips X; for example, a linked scale of (-1, 1, 1) becomes (1, 1, 1).
		var _scale = _go.transform.localScale;
		if (invertScale)
			_scale.x = _scale.x * -1;
		transform.localScale = _scale;
    }



	private GameObject GetRandomExplosion()
	{
		return goExplosions[Random.Range(0,goExplosions.Length)];
	}

	public void CommandToDestroy()
	{
		// soundObject must carry a SelfDestroySound component.
		Instantiate (soundObject, transform.position, transform.rotation).GetComponent<SelfDestroySound> ().SetUpSound (sound,globalSound);
		if (explosionPos != null) {
			GameObject _explosionGo=Instantiate (GetRandomExplosion (), explosionPos.position, transform.rotation);
			// The sortingLayer value is written as sortingOrder on whichever particle or sprite
			// renderer the spawned prefab has.
			if (_explosionGo.GetComponent<ParticleSystemRenderer> () != null) {
				_explosionGo.GetComponent<ParticleSystemRenderer> ().sortingOrder = sortingLayer;
			}
			if (_explosionGo.GetComponent<SpriteRenderer> () != null) {
				_explosionGo.GetComponent<SpriteRenderer> ().sortingOrder = sortingLayer;
			}
		} else {
			GameObject _explosionGo=Instantiate (GetRandomExplosion (), transform.position, transform.rotation);
			if (_explosionGo.GetComponent<ParticleSystemRenderer> () != null) {
				_explosionGo.GetComponent<ParticleSystemRenderer> ().sortingOrder = sortingLayer;
			}
			if (_explosionGo.GetComponent<SpriteRenderer> () != null) {
				_explosionGo.GetComponent<SpriteRenderer> ().sortingOrder = sortingLayer;
			}
		}

		if (corpses != null) {
			if (corpsesPos != new Vector3 (-9999, -9999, -9999)) {
                Instantiate(corpses, corpsesPos, transform.rotation);
			}
			else {
                if (explosionPos != null)
                {
                    Instantiate(corpses, explosionPos.position, transform.rotation);

                }
                else
                {
                    Instantiate(corpses, transform.position, transform.rotation);
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (startOnCommand) {
			// The timer counts from spawn, not from the CommandToDestroy call.
			lifeTimeCurrent += Time.deltaTime;
			// The test is strictly greater than. Both branches destroy this object, whether or not
			// a linked object exists.
			if (lifeTimeCurrent > lifeTimeMax) {
				if (objectToDestroy != null) {
					Destroy (objectToDestroy.gameObject);
					Destroy (gameObject);
				}
				else
					Destroy (gameObject);
			}
		} else {
			lifeTimeCurrent += Time.deltaTime;
			if (lifeTimeCurrent > lifeTimeMax) {
                if (startAfterTime)
                {
                  // The effect fires once, in the same frame that destroys the object.
                  CommandToDestroy();
                }
				if (objectToDestroy != null) {
					Destroy (objectToDestroy.gameObject);
					Destroy (gameObject);
				}
				else
					Destroy (gameObject);
			}
		}
	}
}
