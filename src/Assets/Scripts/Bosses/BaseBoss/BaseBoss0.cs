/*
 * Plays the boss entrance. While active, it first waits rumblingTimeMax seconds, then switches the
 * music (when a MusicController is set) and stops the rumble sound. It then slides the object left
 * at speed until it reaches stopPosX, and hands control to BaseBoss by setting that script's
 * phaseIsActive.
 */
using UnityEngine;

public class BaseBoss0 : MonoBehaviour
{
	public bool phaseIsActive;

	public AudioSource audioSource;

	public MusicController music;

	public BaseBoss phase;

	public float speed;
	public float stopPosX;

	public float oneshakeTimeMax;
	public float range;

	public float rumblingTimeMax;

	
	private bool shake;
	private bool rumbling;

	
	private Vector2 pos;
	public Vector3 originalPosition;
	private Vector3 tempPos;


	private float rumblingTimeCurrent;
	private float oneshakeTimeCurrent;

	/// <summary>
	/// The music is rolled off at spawn; the rumble timer itself only runs while phaseIsActive is
	/// set.
	/// </summary>
	void Start(){
		rumbling = true;
		if(music != null){
			music.RollOff();
		}
	}
	/// <summary>
	/// Moves the main camera between originalPosition plus range and minus range on x, flipping
	/// every oneshakeTimeMax seconds.
	/// </summary>
	void Shake(){
		oneshakeTimeCurrent += Time.deltaTime;
		if(oneshakeTimeCurrent > oneshakeTimeMax){
			oneshakeTimeCurrent = 0;
			if(shake){
				tempPos = originalPosition;
				tempPos.x += range;
				Camera.main.transform.position = tempPos;
				shake = false;
			}else{
				tempPos = originalPosition;
				tempPos.x -= range;
				Camera.main.transform.position = tempPos;
				shake = true;
			}
		}
	}
	void Update(){
		if(!phaseIsActive){
			return;
		}
		if(rumbling){
			rumblingTimeCurrent += Time.deltaTime;
			if(rumblingTimeCurrent >= rumblingTimeMax){
				if(music != null){
					music.ChangeMusicToBoss();
				}
				rumbling = false;
				audioSource.Stop();
			}
			// The frame that ends the rumble also returns here, so movement starts on the next
			// frame.
			return;
		}
		pos = transform.position;
		pos.x -= speed * Time.deltaTime;
		// Clamps to stopPosX so a large frame step can't carry the boss past it.
		if(pos.x <= stopPosX){
			pos.x = stopPosX;
			phaseIsActive = false;
			phase.phaseIsActive = true;
		}
		transform.position = pos;
	}
}
