/*
 * Finishes the boss after death. StartExplosions acts only at zero health: it rolls off the music
 * and shows the explosion object. After explosionTimeMax seconds, Update spawns the corpses at
 * corpsesPos and destroys this object.
 */
using UnityEngine;

public class BaseBossHealth : MonoBehaviour
{
	public MusicController music;
	public Health health;
	public Transform corpsesPos;
	public float explosionTimeMax;
	private float explosionTimeCurrent;

	private bool explStarted;
	public GameObject explosionGO;
	public GameObject corpses;
	public GameObject explosionSound;
	void Start(){
		
	}

	public void StartExplosions(){
		if(health.health <= 0){
			if(music != null){
				music.RollOff();
			}
			explStarted = true;
			explosionGO.SetActive(true);
		}
	}

	void Update(){
		if(!explStarted){
			return;
		}
		explosionTimeCurrent += Time.deltaTime;
		if(explosionTimeCurrent >= explosionTimeMax){
			// Unparented first so the sound object outlives the destruction of this object; its
			// stop flag is set instead.
			explosionSound.transform.parent = null;
			explosionSound.GetComponent<SoundOfManyExplosions>().stop = true;

			Instantiate(corpses, corpsesPos.position, corpsesPos.rotation);
			Destroy(gameObject);
		}
	}
}
