/*
 * Moves a horizontal laser. It fades in over fadingTimeMax and then turns on its collider. It
 * holds still for startTimeMax, then moves left at speed. Once x is at or past destroyAfterX it
 * clamps there, fades out and destroys itself. It is also destroyed when it leaves view, or seven
 * seconds after Start in any case.
 */
using UnityEngine;

public class BaseMidBossLaser : MonoBehaviour
{
	public SpriteRenderer spRenderer;
	public SpriteRenderer spRendererStar0;
	public SpriteRenderer spRendererStar1;

	public float speed;
	public float startTimeMax;
	public float fadingTimeMax;
	public float destroyAfterX;

	private float startTimeCurrent;
	private float fadingTimeCurrent;

	private Vector2 pos;

	private bool fading;
	private bool starting;
	private bool ending;

	public Collider2D coll;

	public float speedNormal;
	public float speedEasy;

	public bool doNotUseDifficultySettings;

	// Use this for initialization
	void Start ()
	{
		// Difficulties other than Easy and normal keep the inspector speed.
		if(!doNotUseDifficultySettings)
			SetDifficulty();

		spRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		spRendererStar0.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		spRendererStar1.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		fading = true;
		starting = true;
		Destroy(gameObject, 7.0f);
	}

	void SetDifficulty()
	{
		switch (Manager.difficulty)
		{
			case Difficult.Easy:
				speed = speedEasy; break;
			case Difficult.normal:
				speed = speedNormal; break;
		}
	}

	private void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		if(transform.position.x >= destroyAfterX && !ending)
		{
			// The fade-in and fade-out share fadingTimeCurrent, so it is reset here so the
			// fade-out counts from this frame.
			fadingTimeCurrent = 0.0f;
			ending = true;
			pos = transform.position;
			pos.x = destroyAfterX;
			transform.position = pos;
		}
		

		// The fade-in runs apart from the start delay. Example: with fadingTimeMax 0.5, the alpha
		// is 0.5 after 0.25 seconds.
		if (fading)
		{
			fadingTimeCurrent += Time.deltaTime;

			if(fadingTimeCurrent >= fadingTimeMax)
			{
				fading = false;
				spRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				spRendererStar0.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				spRendererStar1.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				// Nothing else in this class turns on the collider, so it switches on only once
				// the laser is fully opaque.
				coll.enabled = true;
			}
			else
			{
				spRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, fadingTimeCurrent / fadingTimeMax);
				spRendererStar0.material.color = new Color(1.0f, 1.0f, 1.0f, fadingTimeCurrent / fadingTimeMax);
				spRendererStar1.material.color = new Color(1.0f, 1.0f, 1.0f, fadingTimeCurrent / fadingTimeMax);
			}
		}

		if (starting)
		{
			startTimeCurrent += Time.deltaTime;
			if (startTimeCurrent >= startTimeMax)
			{
				starting = false;
			}
			else
			{
				// This early return blocks the fade-out and the movement until startTimeMax has
				// passed.
				return;
			}
		}

		if (ending)
		{
			fadingTimeCurrent += Time.deltaTime;

			if (fadingTimeCurrent >= fadingTimeMax)
			{
				spRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				spRendererStar0.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				spRendererStar1.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				Destroy(gameObject);
			}
			else
			{
				// Example: with fadingTimeMax 0.5, the alpha is 0.5 after 0.25 seconds of ending.
				spRenderer.material.color = new Color(1.0f, 1.0f, 1.0f, (fadingTimeMax - fadingTimeCurrent) / fadingTimeMax);
				spRendererStar0.material.color = new Color(1.0f, 1.0f, 1.0f, (fadingTimeMax - fadingTimeCurrent) / fadingTimeMax);
				spRendererStar1.material.color = new Color(1.0f, 1.0f, 1.0f, (fadingTimeMax - fadingTimeCurrent) / fadingTimeMax);
			}

			// Returning here keeps the laser still while it fades out.
			return;
		}

		pos = transform.position;
		pos.x -= speed * Time.deltaTime;
		transform.position = pos;
	}
}
