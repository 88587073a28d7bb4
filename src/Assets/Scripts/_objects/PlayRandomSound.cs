/*
 * At start, plays one clip picked at random from soundsToPlay on the assigned AudioSource.
 */
using UnityEngine;

public class PlayRandomSound : MonoBehaviour
{
	public AudioClip[] soundsToPlay;

	public AudioSource source;

    // Use this for initialization
    void Start()
    {
		source.clip = GetRandomClip ();
		source.Play ();
    }

	AudioClip GetRandomClip()
	{
		return soundsToPlay [Random.Range (0, soundsToPlay.Length)];
	}
}
