using UnityEngine;

public class BossTrainGuts : MonoBehaviour
{
    float originalY;

    public float floatStrength, speed;

    // Use this for initialization
    void Start()
    {
        originalY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Bobs within ±floatStrength around the starting height. x and z stay unchanged.
        transform.position = new Vector3(transform.position.x, originalY + Mathf.Sin(Time.time * speed) * floatStrength, transform.position.z);
    }
}
