/*
 * Once fading is set from outside, waits delayBeforeStartFadingMax seconds, then fades the
 * sprite's alpha from 1 to 0. At 0 it unfreezes the main camera's X and destroys itself.
 */
using UnityEngine;

public class BaseLaserBlock : MonoBehaviour {

	private bool waiting = true;
	private float currentColor;
	private float delayBeforeStartFadingCurrent;

	public float speedFade;
	public float delayBeforeStartFadingMax;

	public SpriteRenderer laserBlock;

	public bool fading;

	// Use this for initialization
	void Start () {
		currentColor = 1.0f;
	}

	private void OffBlock()
	{
		// With speedFade 0.5 the alpha drops from 1 to 0 in two seconds.
		currentColor -= Time.deltaTime * speedFade;

		if (currentColor <= 0.0f)
		{
			// The main camera must carry a ChasePlayerCamera component.
			Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(false);
			Destroy(gameObject);
		}
		else
		{
			laserBlock.material.color = new Color(1.0f, 1.0f, 1.0f, currentColor);
		}
	}

	// Update is called once per frame
	void Update () {

		if (fading)
		{
			if(waiting)
			{
				delayBeforeStartFadingCurrent += Time.deltaTime;

				if(delayBeforeStartFadingCurrent >= delayBeforeStartFadingMax)
				{
					waiting = false;
				}
			}
			else
			{
				OffBlock();
			}
		}
	}
}
