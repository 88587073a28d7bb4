/*
 * Runs the walk between the boss's attack phases and owns the camera position that the other boss
 * scripts build on. Restart(n) starts a walk, and Update moves the boss left while panning the
 * camera. The FullStop animation event then snaps the boss to a grid and starts phase n: 0 is
 * BaseBoss, 1 is BaseBoss1 and 2 is BaseBoss2. Each of those phases ends by calling Restart with
 * the next number, so the cycle runs 0, 1, 2, 0. realCamPos is the unshaken camera position used
 * by the shake and the parallax layer.
 */
using UnityEngine;

//phase 0.5

public class BaseBoss05 : MonoBehaviour
{
	public bool phaseIsActive;

	public Health health;

	public int nextPhase;

	private float walkTimeCurrent;
	public float walkTimeMax;   

	public GameObject cameraMain;

	private Vector3 camPos;
	private Vector3 realCamPos;

	public float cameraSpeedMin;
	public float cameraSpeedMax;

	public float normalDistanceToCamera;
	public float maxDistanceToCamera;

	public float bossWalkSpeed;

	public float snapValue;

	public Transform boltSpawnPos;

	public GameObject energyBolt;

	public float boltSpawnPosY;

	public BaseBoss1 phase1;
	public BaseBoss2 phase2;
	public BaseBoss phase0;

	public Animator anim;

	/// <summary>
	/// Pins the camera's y to a fixed value; only x changes afterwards.
	/// </summary>
	void Start(){
		realCamPos = cameraMain.transform.position;
		realCamPos.y = -31.75f;
	}

	public Vector3 RealCameraPos(){
		return realCamPos;
	}

	private Vector3 bossPos;

	private bool canMoveCam;

	private bool maxDelayReached;
	private bool minDelayReached;
	private bool needToStop;

	/// <summary>
	/// Clears the stop flags and canMoveCam, so nothing moves until the CanMoveCam animation event
	/// arrives.
	/// </summary>
	public void Restart(int _phase){
		nextPhase = _phase;
		minDelayReached = false;
		needToStop = false;
		maxDelayReached = false;
		canMoveCam = false;

		anim.SetBool("Phase1", false);
		anim.SetBool("Phase3", false);
		anim.SetBool("Walk", true);
		phaseIsActive = true;
		walkTimeCurrent = 0;
	}

	public void SpawnBolt(){
		Instantiate(energyBolt, boltSpawnPos.position, boltSpawnPos.rotation);
	}
	//animation event
	public void CanMoveCam(){
		if(!phaseIsActive){
			return;
		}
		canMoveCam = true;
	}
	/// <summary>
	/// Snaps x and y to the nearest multiple of snapValue and keeps z. For example, snapValue 0.5
	/// turns x 3.26 into 0.5 * Round(6.52) = 3.5.
	/// </summary>
	Vector3 RoundTransform(Vector3 v, float snapValue) {
	    return new Vector3(snapValue * Mathf.Round(v.x/snapValue), snapValue * Mathf.Round(v.y/snapValue), v.z);
	}
	//animation event
	public void FullStop(){
		if(minDelayReached){
			if(nextPhase == 0){
				transform.position = RoundTransform(this.transform.position, snapValue);

				phase0.Restart();
				phaseIsActive = false;
				anim.SetBool("Phase1", true);
				anim.SetBool("Walk", false);
			}
			if(nextPhase == 1){
				transform.position = RoundTransform(this.transform.position, snapValue);

				phase1.Restart();
				phaseIsActive = false;
				anim.SetBool("Phase2", true);
				anim.SetBool("Walk", false);
			}
			if(nextPhase == 2){
				transform.position = RoundTransform(this.transform.position, snapValue);
				phase2.Restart();
				phaseIsActive = false;
				anim.SetBool("Phase3", true);
				anim.SetBool("Walk", false);
			}
		}		
	}
	void Update(){
		// Runs even while inactive, so between walks the camera is held at realCamPos unless
		// BaseBoss is shaking it.
		if(!phase0.isShaking){
			cameraMain.transform.position = realCamPos;
		}
		camPos = realCamPos;
		if(!phaseIsActive){
			return;
		}
		if(!canMoveCam){
			return;
		}
		// At zero health the walk freezes: the timer is forced to its end and Update returns
		// before any movement.
		if(health.health <= 0){
			walkTimeCurrent = walkTimeMax;
			anim.SetBool("IsDead", true);
			return;
		}
		bossPos = transform.position;

		// After walkTimeMax seconds the camera pans left at cameraSpeedMax minus cameraSpeedMin.
		// Once the gap from camera to boss falls to normalDistanceToCamera, it switches to
		// cameraSpeedMin; that latch is what lets FullStop act.
		if(needToStop){
			if(bossPos.x - camPos.x <= normalDistanceToCamera){
				minDelayReached = true;
			}
			if(minDelayReached){
				camPos.x -= cameraSpeedMin * Time.deltaTime;
			}else{
				camPos.x -= (cameraSpeedMax - cameraSpeedMin) * Time.deltaTime;
			}
		}else{
			// Before that, the camera pans left at cameraSpeedMax until the gap reaches
			// maxDistanceToCamera, then latches to cameraSpeedMin.
			if(bossPos.x - camPos.x >= maxDistanceToCamera){
				maxDelayReached = true;
			}
			if(maxDelayReached){
				camPos.x -= cameraSpeedMin * Time.deltaTime;
			}else{
				camPos.x -= cameraSpeedMax * Time.deltaTime;
			}
		}
		
		bossPos.x -= bossWalkSpeed * Time.deltaTime;
		if(!phase0.isShaking){
			cameraMain.transform.position = camPos;
		}
		transform.position = bossPos;
		// Stored even while shaking, so the shake offset is applied on top of the moved position.
		realCamPos = camPos;

		walkTimeCurrent += Time.deltaTime;
		if(walkTimeCurrent >= walkTimeMax){
			needToStop = true;
		}
	}
}
