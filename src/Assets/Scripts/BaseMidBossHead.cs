/*
 * Sways the head along its starting right axis around its starting point. When health reaches zero
 * it spawns the explosion and the laser cleaner, starts the laser block's fade, swaps the cover
 * sprite, destroys the parent, turns on both spawners and plays the gore particles.
 */
using UnityEngine;

public class BaseMidBossHead : MonoBehaviour
{
	Vector3 axis;
	Vector3 pos;
	public float frequency = 3f;
	public float magnitude = 0.5f;
	public BaseLaserBlock baseLaserBlock;
	public Health health;
	public ParticleSystem psGuts;
	public ParticleSystem psBlood;

	public GameObject explosion;

	public GameObject triggerSpawner1;
	public GameObject triggerSpawner2;

	public GameObject laserCleaner;

	public Transform explosionPos;
	public Transform cleanerPos;

	public SpriteRenderer coverSpriteRenderer;

	public Sprite coverSprite;
	
	void Start ()
	{
		pos = transform.position;
		axis = transform.right;	
	}
	
	void Update ()
	{
		// Example: frequency 3 and magnitude 0.5 give an offset within ±0.5 and a period of about
		// 2.09 seconds.
		transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;

		if(health.health <= 0)
		{
			Instantiate(explosion, explosionPos.position, explosionPos.rotation);
			Instantiate(laserCleaner, cleanerPos.position, cleanerPos.rotation);
			baseLaserBlock.fading = true;
			coverSpriteRenderer.sprite = coverSprite;
			// Destroy waits until the end of the frame, so the lines after it still run this
			// frame.
			Destroy(transform.parent.gameObject);
			triggerSpawner1.SetActive(true);
			triggerSpawner2.SetActive(true);
			psGuts.Play();
			psBlood.Play();
		}
	}
}
