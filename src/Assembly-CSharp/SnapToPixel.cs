/*
 * Each LateUpdate, in edit mode as well, moves the child PixelCamera to this object's position
 * with x and y cut to multiples of 1/pixelsPerUnit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SnapToPixel : MonoBehaviour
{
    PixelCamera cam;
    float d;

    void Start()
    {
        cam = GetComponentInChildren<PixelCamera>();
        d = 1.0f / cam.pixelsPerUnit;
    }
    void LateUpdate()
    {
        Vector3 pos = transform.position;
        Vector3 pixPos = new Vector3(pos.x - pos.x % d, pos.y - pos.y % d, pos.z);
        cam.transform.position = pixPos;
    }
}
