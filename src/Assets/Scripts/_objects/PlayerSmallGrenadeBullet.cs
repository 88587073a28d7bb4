/*
 * Moves a projectile along its right axis each frame using a box cast, after randomising its
 * speed, spawn offset, angle and animation phase in Start. A hit on layerMask damages Enemy or
 * Damageable targets through HealthChild, advances the projectile to the hit distance and marks it
 * for removal. Separately, at most one Misc object on miscMask is damaged per projectile. The
 * impact prefab spawns and the object is destroyed on the Update after a hit, or once maxLifeTime
 * has passed.
 */
using UnityEngine;

public class PlayerSmallGrenadeBullet : MonoBehaviour
{
	public Animator anim;

	public Vector2 sizeOfRaycastingShape;

	public GameObject impactDefault;

	public float speed;
	public float maxLifeTime;

	public float randomSpawn;
	public float randomAngle;
	public float randomSpeed;

	private float currentLifeTime;

	public int damage;

	public LayerMask layerMask;
	public LayerMask miscMask;

	private bool needToDestroy;

	private bool miscHitted;

	public string nameOfAnimation;

	private RaycastHit2D hit;
	private RaycastHit2D[] hitMisc;
    // Use this for initialization
    void Start()
    {
        
        currentLifeTime = 0;
		// Speed is jittered by up to ±randomSpeed; for example, speed 10 with randomSpeed 2 ends
		// up between 8 and 12.
		speed += Random.Range (-randomSpeed,randomSpeed);
		anim.Play (nameOfAnimation, -1, Random.Range(0f, 1f));

		Vector3 _pos = transform.position;
		// The spawn offset runs along local up, sideways to the direction of travel.
		_pos += transform.up * Random.Range (-randomSpawn, randomSpawn);
		transform.position = _pos;

		Quaternion _rotation = transform.rotation;
		_rotation.eulerAngles = new Vector3 (_rotation.eulerAngles.x, _rotation.eulerAngles.y, _rotation.eulerAngles.z + Random.Range (-randomAngle, randomAngle));
		transform.rotation = _rotation;

    }

	void OnBecameInvisible()
	{
		Destroy (gameObject);
	}

	void Move()
	{
		// The cast covers exactly this frame's travel distance, so a collider in the path is found
		// before the projectile moves past it.
		hit = Physics2D.BoxCast (transform.position, sizeOfRaycastingShape, 0, transform.right, speed * Time.deltaTime,layerMask);
		if(hit.collider != null)
		{
			if (hit.collider.CompareTag ("Enemy") || hit.collider.CompareTag ("Damageable")) {
				hit.collider.gameObject.GetComponent<HealthChild> ().Damage (damage, hit.point);
			}
            // Only the length of this vector is used, applied along transform.right to bring the
            // projectile to the hit distance.
            Vector2 _pos = hit.point - (Vector2)transform.position;
            transform.position += transform.right * _pos.magnitude;
			needToDestroy = true;



			// miscHitted limits Misc damage to one object per projectile. It is also checked
			// inside the loop, so only the first result is damaged.
			if(!miscHitted)
			{
				hitMisc = Physics2D.BoxCastAll(transform.position, sizeOfRaycastingShape, 0, transform.right, _pos.magnitude,miscMask);
				foreach(RaycastHit2D h in hitMisc)
				{
					if(h.collider != null && !miscHitted)
					{
						h.collider.gameObject.GetComponent<Misc> ().Damage (damage);
						miscHitted = true;
					}
				}
			}
		}else
		{
			transform.position += transform.right * speed * Time.deltaTime;

			if(!miscHitted)
			{
				hitMisc = Physics2D.BoxCastAll(transform.position, sizeOfRaycastingShape, 0, transform.right, speed * Time.deltaTime ,miscMask);
				foreach(RaycastHit2D h in hitMisc)
				{
					if(h.collider != null && !miscHitted)
					{
						h.collider.gameObject.GetComponent<Misc> ().Damage (damage);
						miscHitted = true;
					}
				}
			}
		}
	}
    // Update is called once per frame
    void Update()
    {
		// A hit only sets needToDestroy. The impact prefab and Destroy run on the next Update, at
		// the position Move reached.
		if (!needToDestroy) {
			if (currentLifeTime < maxLifeTime) {
				currentLifeTime += Time.deltaTime;
				Move ();
			} else {
				if (impactDefault != null) {
					Instantiate (impactDefault, transform.position, transform.rotation);
				}
				Destroy (gameObject);
			}
		} else {
			if (impactDefault != null) {
				Instantiate (impactDefault, transform.position, transform.rotation);
			}
			Destroy (gameObject);
		}
    }
}
