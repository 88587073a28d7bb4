using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    private float spd = 3f;

    // Update is called once per frame
    void Update ()
    {
        // GetAxis returns -1 to 1, so each axis tops out at 3 units/s. Translate moves in local
        // space.
        Vector2 appliedSpd = new Vector2(Input.GetAxis("Horizontal") * spd, Input.GetAxis("Vertical") * spd);
        transform.Translate(appliedSpd * Time.deltaTime);
    }
}
