/*
 * Runs the boss's tail phase, which BaseBoss05 starts through Restart. After HideTail sets
 * justStarted, the big tail slides right to endPos and a start delay passes. The boss then fires
 * bullets on a timer while sending one tail strike at a time at the player's x. Each finished
 * strike is reported through SetTailInActionFalse. After numberOfTailAttackMax strikes the big
 * tail slides back to startPos, and the ShowTail and HideTailPhase1 calls then park it at endPos
 * and hand over with Restart(2).
 */
using UnityEngine;

public class BaseBoss1 : MonoBehaviour
{
	public Health health;

	public Animator anim;
	public BaseBoss05 phase;
	public BaseBoss baseBoss;

	public int numberOfTailAttackMax;
	private int numberOfTailAttackCurrent;

	public bool phaseIsActive;
	public bool justStarted;

	public float tailFullMovingSpeed;

	public float timeBetweenAttacksMax;
	private float timeBetweenAttacksCurrent;

	public float shootDelayMax;
	private float shootDelayCurrent;

	public float startDelayMax;
	private float startDelayCurrent;


	public float tailSpawnY;

	public GameObject tailFull;
	public GameObject tailAttack;
	public GameObject bullet;

	public Transform startPos;
	public Transform endPos;
	public Transform bulletPos1;
	public Transform bulletPos2;
	

	private Vector2 tailFullPos;

	private bool ended;
	private bool smallTailInAction;
	private bool bulletPos;
	private bool startDelay;

	private bool tailIsReturning;

	private bool hideTailOnNextFrame;

	private bool stopAfterReturning;

	void Start(){

	}

	public void HideTail(){
		justStarted = true;
	}

	/// <summary>
	/// Counts a finished strike and frees the slot for the next one. When the count reaches
	/// numberOfTailAttackMax, the tail starts its return, and attacking stays blocked once it is
	/// back.
	/// </summary>
	public void  SetTailInActionFalse(){
		smallTailInAction = false;
		numberOfTailAttackCurrent++;
		if(numberOfTailAttackCurrent >= numberOfTailAttackMax){
			tailIsReturning = true;	
			stopAfterReturning = true;
		}
	}
	/// <summary>
	/// Moves the tail left by tailFullMovingSpeed per second and snaps it onto startPos once it
	/// reaches or passes that point.
	/// </summary>
	private void ReturnTail(){
		tailFullPos = tailFull.transform.position;
		tailFullPos.x -= tailFullMovingSpeed * Time.deltaTime;
		if(tailFullPos.x <= startPos.position.x){
			tailFullPos = startPos.position;
			tailIsReturning = false;
		}
		tailFull.transform.position = tailFullPos;
	}

	/// <summary>
	/// Acts only after the return has finished; the flag it sets makes the next HideTailPhase1 call
	/// end the phase.
	/// </summary>
	public void ShowTail(){
		if(phaseIsActive && !tailIsReturning && stopAfterReturning){
			anim.SetBool("Phase2", false);
			hideTailOnNextFrame = true;
		}
	}
	public void HideTailPhase1(){
		if(!hideTailOnNextFrame){
			return;
		}
		if(phaseIsActive){
			hideTailOnNextFrame = false;
			tailFull.transform.position = endPos.position;
			phaseIsActive = false;
			phase.Restart(2);
		}
	}

	/// <summary>
	/// shootDelayCurrent starts full, so the first bullet fires on the first frame after the start
	/// delay.
	/// </summary>
	public void Restart(){
		stopAfterReturning = false;
		hideTailOnNextFrame = false;
		tailIsReturning = false;
		tailFull.SetActive(true);
		tailFull.transform.position = startPos.position;
		startDelay = true;
		startDelayCurrent = 0;
		justStarted = false;
		phaseIsActive = true;
		ended = false;
		smallTailInAction = false;
		numberOfTailAttackCurrent = 0;
		timeBetweenAttacksCurrent = 0;
		shootDelayCurrent = shootDelayMax;
	}

	/// <summary>
	/// Only one strike is out at a time, because the gap timer runs only while none is active. The
	/// spawned strike receives this object so it can report back, and each spawn also starts a long
	/// shake.
	/// </summary>
	private void HuntForPlayer(){
		if(!smallTailInAction){
			timeBetweenAttacksCurrent += Time.deltaTime;
			if(timeBetweenAttacksCurrent >= timeBetweenAttacksMax){
				timeBetweenAttacksCurrent = 0;
				smallTailInAction = true;
				Vector2 temp = Manager.player.transform.position;
				temp.y = tailSpawnY;
				GameObject tempGO = Instantiate(tailAttack, temp, Quaternion.identity);
				tempGO.GetComponent<BaseBossTailAttack>().boss = this;
				baseBoss.Shake();
			}
		}
	}
	private void Shoot(){
		Vector2 temp;
		// Alternates muzzles, starting with bulletPos2 because bulletPos begins false.
		if(bulletPos){
			temp = bulletPos1.position;
			bulletPos = false;
		}else{
			temp = bulletPos2.position;
			bulletPos = true;
		}
		Instantiate(bullet, temp, Quaternion.identity);
	}
	void Update(){
		if(!phaseIsActive){
			return;
		}
		// At zero health the count is set to the limit, so the next finished strike starts the
		// return; attacks are not halted here directly.
		if(health.health <= 0){
			numberOfTailAttackCurrent = numberOfTailAttackMax;
			anim.SetBool("IsDead", true);
		}
		if(tailIsReturning){
			ReturnTail();
			return;
		}
		// After the return, the phase idles until ShowTail and HideTailPhase1 end it.
		if(stopAfterReturning){
			return;
		}
		if(justStarted && !ended){
			tailFullPos = tailFull.transform.position;
			tailFullPos.x += tailFullMovingSpeed * Time.deltaTime;
			tailFull.transform.position = tailFullPos;
			// The slide-in ends just past endPos, and ended stays true until Restart.
			if(tailFullPos.x > endPos.position.x){
				justStarted = false;
				ended = true;
			}
		}
		if(!ended){
			return;
		}
		if(startDelay){
			startDelayCurrent += Time.deltaTime;
			if(startDelayCurrent >= startDelayMax){
				startDelay = false;
			}
			return;
		}
		shootDelayCurrent += Time.deltaTime;
		if(shootDelayCurrent >= shootDelayMax){
			shootDelayCurrent = 0;
			Shoot();
		}
		
		HuntForPlayer();
	}
}
