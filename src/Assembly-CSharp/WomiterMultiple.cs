/*
 * Thrower that launches a spread of bullets on a timer once it has been seen. Start sets the
 * interval from the difficulty, preloads the timer with startShootingDelay and disables the
 * component until OnBecameVisible; leaving view destroys it. Update sets the animator's Fire
 * trigger each interval. Fire throws numberOfBullets bullets through Throw, each with horizontal
 * speed equal to power times sign and vertical speed from leftY, midY or rightY.
 */
using UnityEngine;

public class WomiterMultiple : MonoBehaviour
{
    public int numberOfBullets;

    public Animator animator;

    public float delayMaxNormal;
    public float delayMaxEasy;
    public float delayMax;
    public float gravityScale;


    // HIGHER AND LOWER THROW POWERS
    public float minThrowPower;
    public float maxThrowPower;

    public float minThrowPowerLeft;
    public float maxThrowPowerLeft;

    public float minThrowPowerRight;
    public float maxThrowPowerRight;

    // HIGHER AND LOWER THROWS

    public float leftY;
    public float midY;
    public float rightY;

    public float sign;

    public float startShootingDelay;

    float delayCurrent;

    public GameObject bullet;

    public Transform firePos;

    void Start()
    {
        SetDifficulty();
        // The first trigger comes delayMax minus startShootingDelay seconds after enabling; for
        // example, 3 and 1 give 2 s.
        delayCurrent = startShootingDelay;

        enabled = false;
    }

    void SetDifficulty()
    {
        // Only Easy and normal replace delayMax; at any other level the inspector value stays.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                delayMax = delayMaxEasy;
                break;
            case Difficult.normal:
                delayMax = delayMaxNormal;
                break;
        }
    }

    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // SHOOT DEPENDING ON HORIZONTAL FLIP
    public void Fire()
    {
        float mainPower = 0f;
        float newPower = 0f;
        float y = 0f;

        for (int i = 0; i < numberOfBullets; i++)
        {
            if (i == 0)
            {
                // Bullet 0 takes a random main power; bullet 1 goes lower and bullet 2 higher by a
                // random offset. For example, a main power of 5 with offsets 1.5 and 1 gives 3.5
                // and 6. Bullets past the third repeat the third's power and rightY.
                mainPower = Random.Range(minThrowPower, maxThrowPower);
                newPower = mainPower;
                y = midY;
            }
            if (i == 1)
            {
                newPower = mainPower - Random.Range(minThrowPowerLeft, maxThrowPowerLeft);
                y = leftY;
            }
            if (i == 2)
            {
                newPower = mainPower + Random.Range(minThrowPowerRight, maxThrowPowerRight);
                y = rightY;
            }

            Throw(newPower, y);
        }
    }

    void Throw(float _power, float _yAdd)
    {
        GameObject newBullet = Instantiate(bullet, firePos.transform.position, Quaternion.identity);
        newBullet.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(_power * sign, _yAdd);
    }

    // Update is called once per frame
    void Update()
    {
        delayCurrent += Time.deltaTime;
        if (delayCurrent >= delayMax)
        {
            delayCurrent = 0f;
            animator.SetTrigger("Fire");
        }
    }
}
