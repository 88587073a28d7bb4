/*
 * Moves the object up and down between minY and maxY at ySpeed and snaps it onto each limit as it
 * turns. It moves down first because movingUp starts false.
 */
using UnityEngine;

public class BaseMidBossLaserUpDown : MonoBehaviour
{
	public float ySpeed;
	public float maxY;
	public float minY;

	private Vector2 pos;

	private bool movingUp;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		pos = transform.position;

		if (movingUp)
		{
			pos.y += ySpeed * Time.deltaTime;

			if(pos.y >= maxY)
			{
				movingUp = false;
				// Clamping drops the overshoot, so y never leaves the range even when a frame
				// takes long.
				pos.y = maxY;
			}
		}
		else
		{
			pos.y -= ySpeed * Time.deltaTime;

			if(pos.y <= minY)
			{
				movingUp = true;
				pos.y = minY;
			}
		}

		transform.position = pos;
	}
}
