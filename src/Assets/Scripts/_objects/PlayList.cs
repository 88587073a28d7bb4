using UnityEngine;

public class PlayList : MonoBehaviour
{
	public AudioClip[] clips;

	public AudioSource source;

    // Use this for initialization
    void Start()
    {
		source = transform.GetComponent<AudioSource> ();
		// Looping is off so isPlaying goes false at the end of a clip, and Update then starts
		// another random one.
		source.loop = false;
    }

	AudioClip GetRandomClip()
	{
		// Integer Random.Range excludes the upper bound, so any clip can be picked; an empty array
		// throws.
		return clips [Random.Range (0, clips.Length)];
	}

	// Update is called once per frame
	void Update()
    {
		if (!source.isPlaying) {
			source.clip = GetRandomClip ();
			source.Play ();
		}
    }
}
