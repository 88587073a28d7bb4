/*
 * Throws grenades leftward in bursts separated by still phases. Start disables the component until
 * it becomes visible, and OnBecameInvisible destroys the object. A still phase ends when
 * stillCurrent reaches stillMax. The first still phase starts at startStillTime rather than 0, so
 * it is shorter by that amount. A burst throws one grenade every fireDelayMax seconds and returns
 * to still once numberOfThrowsMax have been counted.
 */
using UnityEngine;

public class MultipleInvisGrenadeThrower : MonoBehaviour
{
	public float stillMax;
	public float fireDelayMax;
	public float startStillTime;

	float stillCurrent;
	float fireDelayCurrent;

	public int numberOfThrowsMax;
	int numberOfThrowCurrent;

	bool still;

    public GameObject grenade;
    public float throwPowerX;
    public float throwPowerY;
    public float gravityScale;
    public int grenadeOrderInLayer;

	// Use this for initialization
	void Start()
	{
        SetDifficulty();
        still = true;
        this.enabled = false;
        stillCurrent = startStillTime;
	}

    void SetDifficulty()
    {
        // Easy adds 2 seconds to stillMax and normal adds 1, and both force throwPowerX to 3. Hard
        // has no case, so it keeps the Inspector values.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                stillMax += 2f;
                throwPowerX = 3f;
                break;
            case Difficult.normal:
                stillMax++;
                throwPowerX = 3f;
                break;
        }
    }

    private void OnBecameVisible()
    {
        this.enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Fire()
	{
        GameObject bulletTemp = Instantiate(grenade, transform.position, Quaternion.identity);
        bulletTemp.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        // X power is negated so grenades fly left, e.g. throwPowerX 3 gives velocity (-3,
        // throwPowerY).
        bulletTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(throwPowerX*-1f, throwPowerY);
        bulletTemp.GetComponent<SpriteRenderer>().sortingOrder = grenadeOrderInLayer;
    }
	
	// Update is called once per frame
	void Update ()
	{
		if(still)
		{
			stillCurrent += Time.deltaTime;

			if(stillCurrent >= stillMax)
			{
				stillCurrent = 0f;
				still = false;
				// The throw count restarts for each burst. fireDelayCurrent was zeroed after the
				// last throw, so the first throw comes fireDelayMax seconds into the burst.
				numberOfThrowCurrent = 0;
			}
		}
		else
		{
			fireDelayCurrent += Time.deltaTime;

			if(fireDelayCurrent >= fireDelayMax)
			{
				fireDelayCurrent = 0f;
				numberOfThrowCurrent++;
				Fire();
			}

			// The count is checked after the possible throw in the same frame, so the burst ends
			// on the frame of its last throw.
			if(numberOfThrowCurrent>=numberOfThrowsMax)
			{
				still = true;
			}
		}


	}

}
