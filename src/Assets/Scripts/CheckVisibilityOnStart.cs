/*
 * Destroys go as soon as this transform is more than 18 units from the main camera horizontally or
 * more than 14 units vertically, checked every frame.
 */
using UnityEngine;

public class CheckVisibilityOnStart : MonoBehaviour
{
    public GameObject go;
    public SpriteRenderer spRenderer;

    private float yMax;
    private float xMax;
    private float yCur;
    private float xCur;

    void Start()
    {
        xMax = 18.0f;
        yMax = 14.0f;


    }

    void Update()
    {
        xCur = Camera.main.transform.position.x - transform.position.x;
        yCur = Camera.main.transform.position.y - transform.position.y;
        // The limits apply to each axis on its own, so the allowed area is a box, not a circle.
        if (Mathf.Abs(xCur) > xMax || Mathf.Abs(yCur) > yMax)
        {
            Destroy(go);
        }
    }
}
