/*
 * Runs the boss's fire-tail phase. Restart shows the tail and triggers its Open animation. Once
 * TailIsOpen reports the tail open, Update waits delayFireMax seconds and starts the fire, the
 * sound and the particles. It then sweeps the tail head down to maxAttackAngle, pauses, and sweeps
 * it back to zero. FinishPhase, or zero health, starts a wait of waitingToFinishMax seconds, after
 * which the tail is hidden and BaseBoss05 walks towards phase 0.
 */
using UnityEngine;

public class BaseBoss2 : MonoBehaviour
{
	public Health health;
	public BaseBoss05 phase;
	public Transform tailHead;
	public Animator anim;
	public Animator tailAnim;
	public GameObject tail;
	public GameObject fire;
	public GameObject fireSmall;

	public ParticleSystem impactParticles;
	public ParticleSystem sparks;
	public ParticleSystem guts;
	public ParticleSystem bigGutsParticles;
	public ParticleSystem impactBloodParticles;


	public float delayFireMax;
	private float delayFireCurrent;

	public float rotationSpeed;
	public float maxAttackAngle;

	public float waitingInMiddleOfAttackMax;
	private float waitingInMiddleOfAttackCurrent;

	public float waitingToFinishMax;
	private float waitingToFinishCurrent;

	public bool phaseIsActive;

	public bool moveLaserForward;

	public bool isTailOpen;

	public bool waitingInMiddleOfAttack;
	public bool waitingToFinish;

	public bool tailIsReady;

	public AudioSource gutsSound;

	private Vector2 tailPos;

	void Start(){
		
	}

	public void Restart(){
		waitingToFinish = false;
		waitingInMiddleOfAttackCurrent = 0;
		waitingInMiddleOfAttack = false;
		isTailOpen = false;
		tailIsReady = false;
		moveLaserForward = true;
		delayFireCurrent = 0;
		phaseIsActive = true;

		tail.SetActive(true);


		tailAnim.SetTrigger("Open");
	}

	/// <summary>
	/// Unity reports eulerAngles.z in the 0 to 360 range, so rotating down from 0 reads as just
	/// under 360. This check stops the sweep once z drops to maxAttackAngle; for example, a value
	/// of 300 means a 60 degree sweep.
	/// </summary>
	private void RotateTailAttack(){
		Vector3 temp = tailHead.rotation.eulerAngles;
		temp.z -= rotationSpeed * Time.deltaTime;
		tailHead.rotation = Quaternion.Euler(temp.x, temp.y, temp.z);
		
		if(tailHead.rotation.eulerAngles.z <= maxAttackAngle){
			tailHead.rotation = Quaternion.Euler(temp.x, temp.y, maxAttackAngle);
			moveLaserForward = false;
			waitingInMiddleOfAttack = true;
		}
	}

	/// <summary>
	/// Rotating back raises z towards 360 until it wraps into the 0 to 5 range. There the head is
	/// snapped to 0, and the fire, sound and particles stop along with the Close trigger.
	/// </summary>
	private void RotateTailBack(){
		Vector3 temp = tailHead.rotation.eulerAngles;
		temp.z += rotationSpeed * Time.deltaTime;

		tailHead.rotation = Quaternion.Euler(temp.x, temp.y, temp.z);
	
		if(tailHead.rotation.eulerAngles.z <= 5){
			if(tailHead.rotation.eulerAngles.z >= 0){
				tailHead.rotation = Quaternion.Euler(0, 0, 0);

				fire.SetActive(false);
				gutsSound.Stop();

				tailAnim.SetTrigger("Close");

				impactParticles.Stop();
				impactBloodParticles.Stop();
				sparks.Stop();
				guts.Stop();
				bigGutsParticles.Stop();
			}
		}
	}
	public void FinishPhase(){
		waitingToFinish = true;
	}

	/// <summary>
	/// After the forward sweep, waits waitingInMiddleOfAttackMax seconds before rotating back; the
	/// frame that ends the wait already rotates.
	/// </summary>
	private void RotateTail(){
		if(waitingInMiddleOfAttack){
			waitingInMiddleOfAttackCurrent += Time.deltaTime;
			if(waitingInMiddleOfAttackCurrent >= waitingInMiddleOfAttackMax){
				waitingInMiddleOfAttackCurrent = 0;
				waitingInMiddleOfAttack = false;
			}else{
				return;
			}
		}
		if(moveLaserForward){
			RotateTailAttack();
		}else{
			RotateTailBack();
		}
	}

	public void TailIsOpen(){
		isTailOpen = true;
		guts.Play();
	}

	void Update(){
		if(!phaseIsActive){
			return;
		}
		// Setting the wait counter to its maximum makes the finish below happen on this same
		// frame.
		if(health.health <= 0){
			anim.SetBool("IsDead", true);
			fire.SetActive(false);
			gutsSound.Stop();

			impactParticles.Stop();
			impactBloodParticles.Stop();
			sparks.Stop();
			guts.Stop();
			bigGutsParticles.Stop();

			waitingToFinish = true;
			waitingToFinishCurrent = waitingToFinishMax;
		}
		// While finishing, no tail motion runs; at the end the tail is hidden and BaseBoss05 is
		// restarted towards phase 0.
		if(waitingToFinish){
			waitingToFinishCurrent += Time.deltaTime;
			if(waitingToFinishCurrent >= waitingToFinishMax){
				waitingToFinishCurrent = 0;
				waitingToFinish = false;
				phaseIsActive = false;
				tail.SetActive(false);
				phase.Restart(0);
			}
			return;
		}
		if(!isTailOpen){
			return;
		}
		// Once the fire has started, every later frame only drives the sweep.
		if(tailIsReady){
			RotateTail();
			return;
		}
		// The guts particles already play from TailIsOpen; the other effects start when this delay
		// ends.
		delayFireCurrent += Time.deltaTime;
		if(delayFireCurrent >= delayFireMax){
			impactParticles.Play();
			impactBloodParticles.Play();
			sparks.Play();
			bigGutsParticles.Play();

			delayFireCurrent = 0;
			tailIsReady = true;
			fire.SetActive(true);
			gutsSound.Play();
		}
	}

}
