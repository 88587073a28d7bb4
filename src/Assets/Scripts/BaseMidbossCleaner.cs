/*
 * Moves a row of sprites as one sweeping cleaner. It fades in every renderer and then turns on the
 * collider. After startTimeMax it moves left. Once x is at or past destroyAfterX it clamps there,
 * fades out and destroys itself. It is also destroyed when it leaves view.
 */
using UnityEngine;

public class BaseMidbossCleaner : MonoBehaviour
{
	public SpriteRenderer[] spRenderer;

	private bool fading;
	private bool starting;
	private bool ending;

	/// <summary>
	/// Only SetDifficulty sets this; if the difficulty matches no case it stays 0 and the cleaner
	/// never moves.
	/// </summary>
	private float speed;

	private float fadingTimeCurrent;
	private float startTimeCurrent;

	public float speedHard;
	public float speedNormal;
	public float speedEasy;
	public float fadingTimeMax;
	public float destroyAfterX;
	public float startTimeMax;

	public Collider2D coll;

	private Vector2 pos;

	// Use this for initialization
	void Start ()
	{
		SetSpriteColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
		fading = true;
		starting = true;
		SetDifficulty();
	}

	/// <summary>
	/// Gives every renderer in the array the same color; an empty array changes nothing.
	/// </summary>
	void SetSpriteColor(Color _color)
	{
		for (int i = 0; i < spRenderer.Length; i++)
		{
			spRenderer[i].material.color = _color;
		}
	}

	private void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	void SetDifficulty()
	{
		switch (Manager.difficulty)
		{
			case Difficult.Easy:
				speed = speedEasy; break;
			case Difficult.normal:
				speed = speedNormal; break;
			case Difficult.Hard:
				speed = speedHard; break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (fading)
		{
			fadingTimeCurrent += Time.deltaTime;

			if(fadingTimeCurrent >= fadingTimeMax)
			{
				fading = false;
				SetSpriteColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));

				coll.enabled = true;
			}
			else
			{
				SetSpriteColor(new Color(1.0f, 1.0f, 1.0f, fadingTimeCurrent / fadingTimeMax));
			}
		}

		// Here the end check comes after the fade-in, so a cleaner already past destroyAfterX
		// first fades in by one frame's time and then restarts the shared timer.
		if(transform.position.x >= destroyAfterX && !ending)
		{
			fadingTimeCurrent = 0.0f;
			ending = true;
			pos = transform.position;
			pos.x = destroyAfterX;
			transform.position = pos;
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
				// This early return holds back the fade-out and the movement until startTimeMax
				// has passed.
				return;
			}
		}

		if (ending)
		{
			fadingTimeCurrent += Time.deltaTime;

			if (fadingTimeCurrent >= fadingTimeMax)
			{
				SetSpriteColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
				Destroy(gameObject);
			}
			else
			{
				// Example: with fadingTimeMax 0.5, every sprite is at alpha 0.5 after 0.25 seconds
				// of ending.
				SetSpriteColor(new Color(1.0f, 1.0f, 1.0f, (fadingTimeMax - fadingTimeCurrent) / fadingTimeMax));
			}

			return;
		}

		pos = transform.position;
		pos.x -= speed * Time.deltaTime;
		transform.position = pos;
	}
}
