/*
 * Switches the sprite to darkCam once go has been destroyed, which Unity reports as null, and then
 * stops checking.
 */
using UnityEngine;

public class MiscForestCamera : MonoBehaviour
{
	public GameObject go;
	public Sprite darkCam;
	public SpriteRenderer spRenderer;

	bool check = true;

	void Update()
	{
		if(check)
		{
			if(go == null)
			{
				spRenderer.sprite = darkCam;
				check = false;
			}
		}
	}
}
