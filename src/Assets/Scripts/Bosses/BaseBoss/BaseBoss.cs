/*
 * Runs the boss's first attack phase, along with the step and shake effects that its animation
 * triggers. While the phase is active, Update keeps the Phase1 animation on. Once SpawnAcid has
 * counted numberOfShotsMax shots, Update hands control to BaseBoss05 through Restart(1); at zero
 * health it switches to the death state instead. PlayStepSound and Shake each start a short or
 * long camera shake. LateUpdate applies that shake as an offset on the unshaken camera position
 * held by BaseBoss05, which skips its own camera write while isShaking is set.
 */
using UnityEngine;

public class BaseBoss : MonoBehaviour
{
	[HideInInspector]
	public bool phaseIsActive;
	[HideInInspector]
	public bool isShaking;

	public AudioSource audioSourceHeavyStep;
	public AudioSource audioSourceVomit;

	public float shakingTimeMax;
	public float shakinglongTimeMax;
	public float oneShakeTimeMax;
	public float shakeRange;

	public Health health;
	public BaseBoss05 phase05;

	public int numberOfShotsMax;
	private int numberOfShots;

	public GameObject acid;
	
	private float shakingTimeCurrent;
	private float oneShakeTimeCurrent;
	private bool shakeRight;
	private bool shakeUp;

	private bool longShake;

	private Vector3 shakingPos;


	public ParticleSystem forwardRightDust;
	public ParticleSystem forwardLeftDust;

	public ParticleSystem backwardLeftDust;
	public ParticleSystem backwardRightDust;

	public GameObject[] debrisBig;
	public GameObject[] debrisMedium;
	public GameObject[] debrisSmall;

	public int numberOfBigDebris;
	public int numberOfMediumDebris;
	public int numberOfSmallDebris;

	public float debrisSpawnPosXMin;
	public float debrisSpawnPosXMax;

	public Transform debrisSpawnPos;

	public Animator anim;

	public Transform acidSpawnPos;

	public Transform cam;

	void Start(){
		numberOfShots = 0;
	}
	//animation events
	private void PlayStepSound(){
		longShake = false;
		shakingTimeCurrent = 0;
		isShaking = true;
		audioSourceHeavyStep.Play();
		SpawnDebris();
	}
	public void Shake(){
		longShake = true;		
		shakingTimeCurrent = 0;
		isShaking = true;
	}
	public void SpawnForwardLeftDust(){
		backwardRightDust.Play();
		forwardLeftDust.Play();
	}
	public void SpawnBackRightDust(){
		forwardRightDust.Play();
		backwardLeftDust.Play();
	}
	/// <summary>
	/// Each size spawns its own count of pieces. Every piece gets a random prefab from its array
	/// and a random x offset between debrisSpawnPosXMin and debrisSpawnPosXMax from debrisSpawnPos,
	/// with no rotation. An array needs at least one prefab whenever its count is above zero.
	/// </summary>
	void SpawnDebris(){
		for(int i = 0; i < numberOfBigDebris; i++){
			Vector3 pos = debrisSpawnPos.position;
			pos.x += Random.Range(debrisSpawnPosXMin, debrisSpawnPosXMax);
			int j = Random.Range(0, debrisBig.Length);
			Instantiate(debrisBig[j], pos, Quaternion.Euler(0f, 0f, 0f));
		}
		for(int i = 0; i < numberOfMediumDebris; i++){
			Vector3 pos = debrisSpawnPos.position;
			pos.x += Random.Range(debrisSpawnPosXMin, debrisSpawnPosXMax);
			int j = Random.Range(0, debrisMedium.Length);
			Instantiate(debrisMedium[j], pos, Quaternion.Euler(0f, 0f, 0f));
		}
		for(int i = 0; i < numberOfSmallDebris; i++){
			Vector3 pos = debrisSpawnPos.position;
			pos.x += Random.Range(debrisSpawnPosXMin, debrisSpawnPosXMax);
			int j = Random.Range(0, debrisSmall.Length);
			Instantiate(debrisSmall[j], pos, Quaternion.Euler(0f, 0f, 0f));
		}
	}
	void Shaking(){
		float shakingTimeTemp;
		if(longShake){
			shakingTimeTemp = shakinglongTimeMax;
		}else{
			shakingTimeTemp = shakingTimeMax;
		}

		// The duration check only clears isShaking; the offset below is still applied on this last
		// frame, and BaseBoss05 puts the camera back on its next Update.
		shakingTimeCurrent += Time.deltaTime;
		if(shakingTimeCurrent >= shakingTimeTemp){
			isShaking = false;
		}
		// Every oneShakeTimeMax seconds the offset jumps diagonally to the other side. With
		// shakeRange 0.1 it starts at (-0.1, -0.1), then goes to (0.1, 0.1), and so on; between
		// jumps the previous offset is held.
		oneShakeTimeCurrent += Time.deltaTime;
		if(oneShakeTimeCurrent >= oneShakeTimeMax){
			oneShakeTimeCurrent = 0;
			Vector3 pos = new Vector3(0, 0, 0);
			if(shakeRight){
				pos.x += shakeRange;
				shakeRight = false;
			}else{
				pos.x -= shakeRange;
				shakeRight = true;
			}
			if(shakeUp){
				pos.y += shakeRange;
				shakeUp = false;
			}else{
				pos.y -= shakeRange;
				shakeUp = true;
			}
			shakingPos = pos;
		}
		// The offset is added to BaseBoss05's stored camera position rather than to the current
		// one, so shakes never accumulate; z stays unshaken.
		cam.position = new Vector3(phase05.RealCameraPos().x + shakingPos.x, phase05.RealCameraPos().y + shakingPos.y, phase05.RealCameraPos().z);
	}
	private void PlayVomitSound(){
		audioSourceVomit.Play();
	}
	//animation events end

	public void Restart(){
		phaseIsActive = true;
		numberOfShots = 0;
		anim.SetBool("Phase2", false);
		anim.SetBool("Phase3", false);
	}
	//some animation event
	public void SpawnAcid(){
		// Each spawn counts toward the numberOfShotsMax limit checked in Update.
		GameObject acidGO = Instantiate(acid, acidSpawnPos.position, acidSpawnPos.rotation);
		numberOfShots++;
	}

	void Update(){
		if(!phaseIsActive){
			return;
		}
		// At zero health the phase goes inactive without handing over to BaseBoss05.
		if(health.health <= 0){
			anim.SetBool("Phase1", false);
			anim.SetBool("IsDead", true);
			phaseIsActive = false;
			return;
		}
		anim.SetBool("Phase1", true);
		// Reaching the shot limit starts the walk towards phase 1.
		if(numberOfShots >= numberOfShotsMax){
			phaseIsActive = false;
			phase05.Restart(1);
			numberOfShots = 0;
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the shake offset is the last camera write of the
	/// frame.
	/// </summary>
	void LateUpdate(){

		if(isShaking){
			Shaking();
		}
	}
}
