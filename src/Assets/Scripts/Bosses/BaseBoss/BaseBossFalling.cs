/*
 * Moves the object down at a constant speed picked once between speedMin and speedMax, and
 * destroys it lifeTime seconds after Start.
 */
using UnityEngine;

public class BaseBossFalling : MonoBehaviour
{
    public float speedMin;
    public float speedMax;
    private float speed;
    private Vector3 pos;
    public float lifeTime;
    void Start(){
        speed = Random.Range(speedMin, speedMax);
        Destroy(gameObject, lifeTime);
    }


	void Update()
	{
		pos = transform.position;
		pos.y -= speed * Time.deltaTime;
		transform.position = pos;
	}
}
