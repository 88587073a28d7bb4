/*
 * Moves the object back and forth along x between the x positions of leftPos and rightPos,
 * starting leftwards, at a speed chosen by difficulty. Start disables the component and
 * OnBecameVisible turns it back on, so it stays still until first seen. Each frame after that it
 * first checks whether the camera has moved far enough past it and destroys itself, then moves.
 */
using UnityEngine;

public class MovingTurret : MonoBehaviour
{
	public Transform leftPos;
	public Transform rightPos;
	public float speedEasy;
    public float speedNormal;
    public float speedHard;
    float speed;
    public float distanceToCameraToDestroy;

    /// <summary>
    /// -1 moves left and +1 moves right; Move flips it only when a marker is reached.
    /// </summary>
    float dir = -1f;
    Vector3 pos;

	// Use this for initialization
	void Start()
    {
        SetDifficulty();
        this.enabled = false;
	}

    void SetDifficulty()
    {
        // A difficulty with no case here leaves speed at its default of 0, so the turret would not
        // move.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                speed = speedEasy;
                break;
            case Difficult.normal:
                speed = speedNormal;
                break;
            case Difficult.Hard:
                speed = speedHard;
                break;
        }
    }

    private void OnBecameVisible()
    {
        this.enabled = true;
    }

    void Move()
	{
        pos = transform.position;
        pos.x += dir * speed * Time.deltaTime;

        // On reaching a marker, the position is clamped onto it so a long frame can't carry it
        // past. For example, at x 4.9 with rightPos at 5 and a step of 0.3, x becomes 5 and dir
        // turns to -1.
        if(dir>0f)
        {
            if(pos.x >= rightPos.position.x)
            {
                dir = -1f;
                pos.x = rightPos.position.x;
            }
        }
        else
        {
            if(pos.x <= leftPos.position.x)
            {
                dir = 1f;
                pos.x = leftPos.position.x;
            }
        }

        transform.position = pos;
	}

    void CustomDestroyOnInvisible()
    {
        // Only a camera to the right of the turret can trigger this, since the difference is
        // camera x minus turret x.
        if(Camera.main.transform.position.x - transform.position.x >= distanceToCameraToDestroy)
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update ()
	{
		CustomDestroyOnInvisible();
		Move();
	}
    
}
