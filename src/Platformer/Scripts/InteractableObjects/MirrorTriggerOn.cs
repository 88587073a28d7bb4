/*
 * When the player enters the trigger, activates go if mirrorCamera is true or deactivates it if
 * false. It then destroys itself so this happens once.
 */
using UnityEngine;

public class MirrorTriggerOn : MonoBehaviour 
{
	public GameObject go;
	public bool mirrorCamera;

	void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            go.SetActive(mirrorCamera);
            Destroy(gameObject);
        }
    }
}
