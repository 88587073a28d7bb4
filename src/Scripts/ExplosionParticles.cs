/*
 * Moves a debris particle along a ballistic arc. At Start it picks a random launch velocity and
 * spin from the configured ranges, gravity then pulls the velocity down each frame, and the
 * particle is removed after three seconds.
 */
using UnityEngine;

public class ExplosionParticles : MonoBehaviour
{
    // Start is called before the first frame update
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    public float rotationSpeedMin;
    public float rotationSpeedMax;
    Vector3 velo;
    public float gravity;
    Vector3 pos;
    float rotationSpeed;
    public bool rotateable;

    void Start()
    {
        velo = RandomDirection();
        rotationSpeed = Random.Range(rotationSpeedMin, rotationSpeedMax);
        Destroy(gameObject, 3f);
    }

    /// <summary>
    /// Only changes the motion if called before Start runs, e.g. right after Instantiate in the
    /// same frame, since Start samples these ranges once.
    /// </summary>
    public void Setup(float _xMin, float _xMax, float _yMin, float _yMax,float _rotationSpeedMin, float _rotationSpeedMax)
    {
        xMin = _xMin;
        xMax = _xMax;
        yMin = _yMin;
        yMax = _yMax;
        rotationSpeedMin = _rotationSpeedMin;
        rotationSpeedMax = _rotationSpeedMax;
    }
    public Vector3 RandomDirection()
    {
        return new Vector3(Random.Range(xMin, xMax), Random.Range(yMin, yMax), 0);
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        // Position advances with the old velocity before gravity is applied, e.g. velo (2, 5),
        // gravity 10 and dt 0.1 move it by (0.2, 0.5) and leave velo at (2, 4).
        pos += velo * Time.deltaTime;
        velo += -Vector3.up * gravity * Time.deltaTime;
        transform.position = pos;
        if(rotateable)
        {
            transform.Rotate(0,0,rotationSpeed);

        }
    }
}
