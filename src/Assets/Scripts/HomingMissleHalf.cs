/*
 * Flies a projectile along a turning arc until its heading points up (z angle 180 or less), then
 * records the player's position and turns at a growing rate until aimed within angleMax of it,
 * then flies straight. Each Update linecasts from the previous position to catch hits, which
 * damage the Player, snap to the hit point, spawn an impact and destroy the missile. It
 * self-destructs after 10 seconds regardless.
 */
using UnityEngine;

public class HomingMissleHalf : MonoBehaviour
{
    public LayerMask layerMask;
    public SpriteRotator spRotator;
    public float speed;
    public float rotationSpeed, rotationSpeedFast, rotationSpeedFastIncreaser;
    public float angleMax;
    /// <summary>
    /// lastPos is the position at the start of this frame, the start of the segment tested in
    /// CheckCollision.
    /// </summary>
    Vector3 pos, lastPlayerPos, lastPos;
    float rotation, angleToPlayer;
    bool start;
    bool straightToLastPlayerPos;

    public GameObject impactDefault;

    public GameObject particles;
    // Start is called before the first frame update
    void Start()
    {
        start = true;
        Destroy(gameObject, 10);
    }
    void DestroyMe()
    {
        // Unparenting lets the stopped particle system outlive the destroyed missile.
        particles.transform.parent = null;
        particles.GetComponent<ParticleSystem>().Stop();
        Destroy(gameObject);
    }

    public void SetMeUp(bool _left)
    {
        if (_left)
        {
            // Launched to the left, the initial arc turns the other way.
            rotationSpeed *= -1;
        }
    }

    void CheckCollision()
    {
        // Testing the whole segment travelled this frame catches colliders a fast missile would
        // otherwise pass through.
        RaycastHit2D hit = Physics2D.Linecast(transform.position, lastPos, layerMask);
        if(hit.collider != null)
        {
            if(hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(1000, hit.point);
            }

            transform.position = hit.point;
            if (impactDefault != null)
            {
                Instantiate(impactDefault, transform.position, transform.rotation);
            }
            DestroyMe();
        }

    }

    void MoveToStartPos()
    {

        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
        pos = transform.position;
        pos += transform.right * speed * Time.deltaTime;

        transform.position = pos;

        rotation = transform.rotation.eulerAngles.z;
        if (rotation < 0)
        {
            rotation += 180;
        }

        // eulerAngles.z lies in 0 to 360, so the start arc ends as soon as the heading points into
        // the upper half, e.g. a missile launched straight up ends it on its first frame.
        if (rotation <= 180)
        {
            start = false;
            lastPlayerPos = Manager.player.transform.position;
            Vector3 targetDir = lastPlayerPos - transform.position;
            angleToPlayer = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
            if (angleToPlayer < 0)
            {
                angleToPlayer += 180;
            }

        }
    }

    void ChaseLastPlayerPos()
    {

        transform.Rotate(new Vector3(0, 0, rotationSpeedFast * Time.deltaTime));
        // The turn rate grows each second by rotationSpeedFastIncreaser; SetMeUp flips only
        // rotationSpeed, not this rate.
        rotationSpeedFast += rotationSpeedFastIncreaser * Time.deltaTime;
        pos = transform.position;
        pos += transform.right * speed * Time.deltaTime;

        transform.position = pos;
        // Vector2.Angle is unsigned, so aiming within angleMax from either side ends turning for
        // good.
        if (Vector2.Angle(transform.right, lastPlayerPos - transform.position) < angleMax)
        {
            straightToLastPlayerPos = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        lastPos = transform.position;
        spRotator.RotateToPlayer(transform.eulerAngles.z);
        if(straightToLastPlayerPos)
        {
            pos = transform.position;
            pos += transform.right * speed * Time.deltaTime;

            transform.position = pos;
            CheckCollision();
            return;
        }
        if (start)
        {
            MoveToStartPos();
        }
        else
        {
            ChaseLastPlayerPos();
        }
        CheckCollision();
        
        
    }
}
