/*
 * Keeps go1 and go2 off until this object's renderer is first seen, then destroys the object once
 * it leaves view.
 */
using UnityEngine;

public class BaseFire : MonoBehaviour
{
	public GameObject go1;
	public GameObject go2;

	private bool becomVisible;

	void Start ()
	{
		go1.SetActive(false);
		go2.SetActive(false);
	}

	private void OnBecameVisible()
	{
		becomVisible = true;
		go1.SetActive(true);
		go2.SetActive(true);
	}

	void OnBecameInvisible()
	{
		if (becomVisible)
			Destroy(gameObject);
	}
}
