/*
 * Moves the object up at speed units per second while lowering speed by minus per second; nothing
 * clamps speed, so it can pass zero and the motion turns downward.
 */
using UnityEngine;

public class SlowUp : MonoBehaviour
{

    public float speed, minus;
    private Vector3 pos;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        pos.y += Time.deltaTime * speed;
        transform.position = pos;
        speed -= Time.deltaTime * minus;
    }
}
