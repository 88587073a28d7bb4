/*
 * Replaces the main camera's culling mask with mask when the player enters this trigger, then
 * removes itself.
 */
using UnityEngine;

public class ChangeCameraMask : MonoBehaviour {

    public LayerMask mask;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            Camera.main.cullingMask = mask;
            Destroy(gameObject);
        }
    }

}
