/*
 * Switches on physics simulation of a platform's Rigidbody2D after a delay, so it starts falling
 * once armed by ActivateMe. Independently, any trigger entry that leaves its box collider touching
 * a layer in layerMask spawns an explosion and removes the platform.
 */
using UnityEngine;

public class MinedPlatform : MonoBehaviour
{
    public Rigidbody2D rgBody;
    [Header("Mask only for player")]
    public LayerMask layerMask;
    public BoxCollider2D boxCollider2D;
    public GameObject explosion;

    float delayMax;
    float currentDelay;
    bool isActivatedByPlayer;
    bool timeIsOver;

    void Start()
    {
    }

    /// <summary>
    /// Takes no collider argument and checks the box collider against the layer mask instead of
    /// inspecting what entered.
    /// </summary>
    public void OnTriggerEnter2D()
    {
        if(boxCollider2D.IsTouchingLayers(layerMask))
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// A delay of 0 enables physics immediately and sets timeIsOver so Update never counts. Any
    /// other value is counted down in Update, e.g. 1.5 enables simulation 1.5 seconds after arming.
    /// </summary>
    public void ActivateMe(float _delayMax)
    {
		//0 default delaytime
        if(_delayMax == 0f)
        {
        	rgBody.simulated = true;
        	timeIsOver = true;
        }
        else
        {
        	isActivatedByPlayer = true;
        	delayMax = _delayMax;
        }
    }

    void Update()
    {
    	// Once physics is on, nothing more is tracked.
    	if(timeIsOver)
    	{
    		return;
    	}

		if(isActivatedByPlayer)
		{
			currentDelay += Time.deltaTime;
			if(currentDelay >= delayMax)
			{
				timeIsOver = true;
				rgBody.simulated = true;
			}
		}
    }

}
