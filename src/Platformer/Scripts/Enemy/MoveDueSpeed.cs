using UnityEngine;

/// <summary>
/// Moves along x only; a positive speed moves right and a negative one left, in units per second.
/// </summary>
public class MoveDueSpeed : MonoBehaviour
{
	public float speed;
	Vector2 pos;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		pos = transform.position;
		pos.x += speed * Time.deltaTime;
		transform.position = pos;

	}

}
