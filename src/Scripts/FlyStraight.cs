using UnityEngine;

public class FlyStraight : MonoBehaviour
{
    // Start is called before the first frame update
    public float speedEasy;
    public float speedNormal;
    public float speedHard;
    float originalY;
    public float floatStrength;
    public float delayMin;
    public float delayMax;
    public float sinusSpeed;
    float delay;
    float speed;

    Vector2 pos;

    void Start()
    {
        SetDifficulty();
        originalY = transform.position.y;
        delay = Random.Range(delayMin, delayMax); // In order to give an illusion of independece for each flycar
    }
    /// <summary>
    /// Any other difficulty value leaves speed at 0, so the object only bobs in place.
    /// </summary>
    void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                speed = speedEasy;
                break;
            case Difficult.normal:
                speed = speedNormal;
                break;
            case Difficult.Hard:
                speed = speedHard;
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Needs a Renderer on this object. It fires once no camera, editor views included, still sees
    /// it.
    /// </summary>
    void OnBecameInvisible() //destroys the gameObject when its outside the screen
    {
        Destroy(gameObject);
    }

    void SinusoidMove()
    {
        // This is a cosine bob around the start height. For example, a floatStrength of 0.5 keeps
        // y within ±0.5 of originalY, and delay shifts the phase per instance.
        pos.y = originalY + (Mathf.Cos((Time.time + delay) * sinusSpeed) * floatStrength);
    }

    // Update is called once per frame
    void Update()
    {
        // x is reread each frame so outside changes are kept, while y is rebuilt from originalY.
        pos = transform.position;
        SinusoidMove();
        pos.x += speed * Time.deltaTime;
        transform.position = pos;
    }
}
