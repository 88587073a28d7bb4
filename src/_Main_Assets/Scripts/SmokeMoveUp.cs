/*
 * Drifts the object in a straight line at an x and a y speed, each picked once in Start from its
 * range.
 */
using UnityEngine;

public class SmokeMoveUp : MonoBehaviour {

    public float speedMinY, speedMaxY, speedMinX, speedMaxX;
    private float speedY, speedX;

    private Vector2 pos;

	// Use this for initialization
	void Start () {
        speedY = Random.Range(speedMinY, speedMaxY);
        speedX = Random.Range(speedMinX, speedMaxX);
	}
	
	// Update is called once per frame
	void Update () {
        // Because pos is a Vector2, writing it back to transform.position sets z to 0.
        pos = transform.position;
        pos.y += speedY * Time.deltaTime;
        pos.x += speedX * Time.deltaTime;
        transform.position = pos;
	}
}
