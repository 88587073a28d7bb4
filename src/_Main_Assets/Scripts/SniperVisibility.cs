/*
 * Ties a sniper's life to visibility: leaving view destroys the parent object, and entering view
 * enables the component named by sniper on masterGO.
 */
using UnityEngine;

public class SniperVisibility : MonoBehaviour

{
    public string sniper;
    public Transform masterGO;

    
    private void OnBecameInvisible()
    {
        Destroy(transform.parent.gameObject);
    }

    private void OnBecameVisible()
    {
        (masterGO.GetComponent(sniper) as MonoBehaviour).enabled = true;
    }
}
