/*
 * Spins three wheels about z at spinningSpeed degrees per second while isSpinning is true. Start
 * stores the Inspector speed, SetSpinning scales it by the sign so that -1 reverses it, and
 * StopSpinning zeroes it without clearing isSpinning.
 */
using UnityEngine;

public class Boss_1_box_Anim : MonoBehaviour
{
    public Transform wheel1;
    public Transform wheel2;
    public Transform wheel3;

    public bool isSpinning;

    float spinningSpeedMax;
    public float spinningSpeed;

    void Start ()
    {
        spinningSpeedMax = spinningSpeed;
    }

    public void StopSpinning ()
    {
        spinningSpeed = 0;
    }

    public void SetSpinning (float _sign)
    {
        spinningSpeed = spinningSpeedMax * _sign;
    }

    void Update ()
	{
        if (isSpinning)
        {
            wheel1.Rotate (0, 0, spinningSpeed * Time.deltaTime);
            wheel2.Rotate (0, 0, spinningSpeed * Time.deltaTime);
            wheel3.Rotate (0, 0, spinningSpeed * Time.deltaTime);
        }
	}
}
