/*
 * Fades the music out at rollOffSpeed volume units per second once RollOff is called.
 * ChangeMusicToBoss cancels any fade, restores full volume and plays bossMusic.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public float rollOffSpeed;
	bool rollOff;
	bool changingMusicToBoss;

	public AudioSource source;
	public AudioClip bossMusic;
	public int levelNumber;

	bool startMusicStarted;
	
	// Use this for initialization
	void Start ()
	{

	}

	public void RollOff()
	{
		rollOff = true;
	}

	public void ChangeMusicToBoss()
	{
		rollOff = false;
		source.volume = 1f;
		source.clip = bossMusic;
		source.Play();
	}

	void Update ()
	{
		if(rollOff)
		{
			// For example, rollOffSpeed 0.5 fades from volume 1 to 0 in 2 seconds. AudioSource
			// clamps volume at 0, so the check below ends the fade.
			source.volume -= rollOffSpeed*Time.deltaTime;

			if(source.volume<=0f)
			{
				rollOff = false;
			}
		}
	}

}
