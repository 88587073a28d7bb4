/*
 * Falls with a speed that grows by speedIncrement each second. The starting speed is shifted by up
 * to randomAddSpeed either way, and the object never stops here.
 */
using UnityEngine;

public class BaseBossBlood : MonoBehaviour
{
	public float speed;
	public float speedIncrement;

	public float randomAddSpeed;
	private Vector3 pos;

	void Start(){
		speed += Random.Range(-randomAddSpeed, randomAddSpeed);
	}

	void Update(){
		pos = transform.position;
		pos.y -= speed * Time.deltaTime;
		speed += speedIncrement * Time.deltaTime;
		transform.position = pos;
	}
}
