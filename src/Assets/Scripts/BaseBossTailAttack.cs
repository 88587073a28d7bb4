/*
 * Runs one tail strike as four phases kept in bool flags: waiting, attacking, waitingToHide and
 * hiding. While waiting it drips particles at intervals and counts toward the strike. It then
 * fires a burst, swaps the sounds and rises to heightMax, pauses, sinks to heightMin, tells the
 * boss it is done and destroys itself. Each phase clears its own flag and sets the next one, and
 * Update checks them in order, so a new phase starts running in the same frame it is entered.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseBossTailAttack : MonoBehaviour
{
	public AudioSource rumblingSound;
	public AudioSource strikeSound;
	public int numberOfParticlesInBurst;
	public Transform posOfParticles;
	public List<GameObject> particles;

	public float speed;
	public float waitTillAttackMax;
	public float heightMin;
	public float heightMax;
	public float waitToHideMax;
	public float particlesDelayMax;
	public float minXParticle;
	public float maxXParticle;

	public float additionalYPowerToBurstParticles;

	public BaseBoss1 boss;

	private float waitTillAttackCurrent;
	private float heightCurrent;
	private float waitToHideCurrent;
	private float particlesDelayCurrent;

	private bool waitingToAttack;
	private bool attacking;
	private bool waitingToHide;
	private bool hiding;

	private Vector2 pos;

	void Start()
	{
		waitingToAttack = true;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so indexes run from 0 to Count-1; particles
	/// must hold at least one prefab.
	/// </summary>
	GameObject GetRandomParticle()
	{
		return particles[Random.Range(0, particles.Count)];
	}

	/// <summary>
	/// Spawns the whole burst at once, each particle getting the full
	/// additionalYPowerToBurstParticles, where the drip in Update adds only a random share; every
	/// prefab needs an ExplosionParticles component.
	/// </summary>
	void Burst()
	{
		for (int i = 0; i < numberOfParticlesInBurst; i++)
		{
			Vector2 pos = posOfParticles.position;
			pos.x += Random.Range(minXParticle, maxXParticle);
			particlesDelayCurrent = 0.0f;

			ExplosionParticles explosionTemp =  Instantiate(GetRandomParticle(), pos, posOfParticles.rotation).GetComponent<ExplosionParticles>();
			explosionTemp.yMax += additionalYPowerToBurstParticles;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (waitingToAttack)
		{
			// The drip timer restarts at zero after each spawn, so one particle appears every
			// particlesDelayMax seconds until the strike.
			particlesDelayCurrent += Time.deltaTime;

			if (particlesDelayCurrent >= particlesDelayMax)
			{
				Vector2 pos = posOfParticles.position;
				pos.x += Random.Range(minXParticle, maxXParticle);
				particlesDelayCurrent = 0.0f;

				ExplosionParticles explosionTemp = Instantiate(GetRandomParticle(), pos, posOfParticles.rotation).GetComponent<ExplosionParticles>();
				explosionTemp.yMax += Random.Range(0.0f, additionalYPowerToBurstParticles);
			}

			waitTillAttackCurrent += Time.deltaTime;

			if(waitTillAttackCurrent >= waitTillAttackMax)
			{
				waitingToAttack = false;
				attacking = true;

				Burst();

				rumblingSound.Stop();
				strikeSound.Play();
			}
		}
			

		// When attacking was just set above, the rise also starts in this same frame.
		if (attacking)
		{
			pos = transform.position;

			pos.y += speed * Time.deltaTime;

			if(pos.y >= heightMax)
			{
				pos.y = heightMax;

				attacking = false;
				waitingToHide = true;
			}

			transform.position = pos;
		}

		if (waitingToHide)
		{
			waitToHideCurrent += Time.deltaTime;

			if(waitToHideCurrent >= waitToHideMax)
			{
				waitingToHide = false;
				hiding = true;
			}
		}

		if (hiding)
		{
			pos = transform.position;

			pos.y -= speed * Time.deltaTime;

			if(pos.y <= heightMin)
			{
				pos.y = heightMin;

				// The boss is told before Destroy, which only takes effect at the end of the
				// frame, so the position write below still happens.
				boss.SetTailInActionFalse();
				Destroy(gameObject);
			}

			transform.position = pos;
		}
	}

}
