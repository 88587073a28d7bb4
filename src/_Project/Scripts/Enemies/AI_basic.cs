/*
 * Handles an enemy's visibility. Becoming visible can set aggred and always marks the enemy as
 * seen; leaving view can clear aggred. Once seen, leaving view destroys the object, or
 * goToDestroyThenIvisible instead when that is set.
 */
using UnityEngine;

public class AI_basic : MonoBehaviour
{
    public bool aggred;
    public bool loseAggroWhenInvisible;
    public bool getAggroWhenVisible;

    public bool alreadyBecameVisible;
    public bool spawningInProgress;

    public Vector2 damageablePos;
    public Vector2 changeLayerPos;
    public Vector2 lerpExitPos;

    public GameObject goToDestroyThenIvisible;
    private void OnBecameInvisible()
    {
        if (loseAggroWhenInvisible)
            aggred = false;
        if (alreadyBecameVisible)
        {
            if (goToDestroyThenIvisible == null)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(goToDestroyThenIvisible);
            }
        }

    }

    private void OnBecameVisible()
    {
        if (getAggroWhenVisible)
            aggred = true;
        alreadyBecameVisible = true;
    }
}
