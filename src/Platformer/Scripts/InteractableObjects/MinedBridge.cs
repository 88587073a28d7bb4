/*
 * Arms all five mined platforms with their own delays when the player enters this trigger. It then
 * destroys itself so the bridge fires only once.
 */
using UnityEngine;

public class MinedBridge : MonoBehaviour {
	[Header("Platforms")]
	public MinedPlatform plate0;
	public MinedPlatform plate1;
	public MinedPlatform plate2;
	public MinedPlatform plate3;
	public MinedPlatform plate4;
	[Header("Timers: 0-4")]
	public float timer0;
	public float timer1;
	public float timer2;
	public float timer3;
	public float timer4;


	public void OnTriggerEnter2D(Collider2D collision)
    {
    	// A timer of 0 makes its plate fall at once; see ActivateMe.
    	if(collision.tag == "Player")
    	{
    		plate0.ActivateMe(timer0);
			plate1.ActivateMe(timer1);
			plate2.ActivateMe(timer2);
			plate3.ActivateMe(timer3);
			plate4.ActivateMe(timer4);
			Destroy(this.gameObject);
    	}
    }
}
