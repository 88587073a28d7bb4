/*
 * Thrower that sets the animator's Fire trigger every delayMax seconds. Update never calls Fire
 * directly. Each call to Fire spawns one bullet at firePos with the given gravity scale and a
 * horizontal velocity of throwPower times sign.
 */
using UnityEngine;

public class Womiter : MonoBehaviour
{
    public Animator animator;

    public float delayMax;
    public float gravityScale;
    public float throwPower;

    public float sign;

    float delayCurrent;

    public GameObject bullet;

    public Transform firePos;

    void Start()
    {
    }

    // SHOOT DEPENDING ON HORIZONTAL FLIP
    public void Fire()
    {
        GameObject newBullet = Instantiate(bullet, firePos.transform.position, Quaternion.identity);
        newBullet.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(throwPower * sign, 0);
    }

    // Update is called once per frame
    void Update()
    {
        delayCurrent += Time.deltaTime;
        if (delayCurrent >= delayMax)
        {
            delayCurrent = 0f;
            animator.SetTrigger("Fire");
        }
    }
}
