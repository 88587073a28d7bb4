using UnityEngine;

public class Spin : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
    {
        // 90° per second about the local y axis, a full turn every 4 s.
        transform.Rotate(0f, 90f * Time.deltaTime, 0);
	}
}
