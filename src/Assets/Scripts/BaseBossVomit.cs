/*
 * Moves left at speed units per second in FixedUpdate and destroys itself after lifeTime seconds.
 */
using UnityEngine;

public class BaseBossVomit : MonoBehaviour
{
	public float lifeTime;
	public float speed;

	private Vector2 pos;

	void Start ()
	{
		Destroy(gameObject, lifeTime);
	}

	void Move()
	{
		pos = transform.position;

		pos.x -= speed * Time.deltaTime;

		transform.position = pos;
	}

	void FixedUpdate ()
	{
		Move();
	}
}
