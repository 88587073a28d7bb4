/*
 * Moves a bomb with per-axis speeds that grow by velocityX and velocityY each second. It explodes
 * when a trigger touches the Player tag, which also deals 1000 damage through HealthChild, on any
 * physics collision, or when it reaches maxLifeTime. Each explosion spawns the explosion prefab
 * and a sound object set up with the clip, then destroys the bomb.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject explosion;
    public GameObject soundObj;
    public AudioClip sound;

    public float maxLifeTime;
    public float startSpeedY;
    public float velocityY;
    public float startSpeedX;
    public float velocityX;

    float currentLifeTime;

    float speedY;
    float speedX;
    public List<GameObject> collidersList;


    Vector2 pos;

    void Start ()
    {
        speedX = startSpeedX;
        speedY = startSpeedY;
    }

    /// <summary>
    /// SetCollider2 to SetCollider4 pass the active entry of collidersList along from index 0 to 3,
    /// so they expect at least four entries and calls in that order.
    /// </summary>
    void SetCollider2 ()
    {
        collidersList[0].SetActive (false);
        collidersList[1].SetActive (true);
    }

    void SetCollider3 ()
    {
        collidersList[1].SetActive (false);
        collidersList[2].SetActive (true);
    }

    void SetCollider4 ()
    {
        collidersList[2].SetActive (false);
        collidersList[3].SetActive (true);
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.CompareTag ("Player"))
        {
            coll.transform.GetComponent<HealthChild> ().Damage (1000, coll.transform.position);

            Instantiate (explosion, this.transform.position, Quaternion.identity);
            Instantiate (soundObj, this.transform.position, Quaternion.identity).GetComponent<SelfDestroySound> ().SetUpSound (sound);
            Destroy (gameObject);
        }
    }

    void OnCollisionEnter2D ()
    {
        Instantiate (explosion, this.transform.position, Quaternion.identity);
        Instantiate (soundObj, this.transform.position, Quaternion.identity).GetComponent<SelfDestroySound> ().SetUpSound (sound);
        Destroy (gameObject);
    }

    void Update ()
    {
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime >= maxLifeTime)
        {
            Instantiate (explosion, this.transform.position, Quaternion.identity);
            Instantiate (soundObj, this.transform.position, Quaternion.identity).GetComponent<SelfDestroySound> ().SetUpSound (sound);
            // Destroy takes effect after the frame, so the movement below still runs once.
            Destroy (gameObject);
        }

        speedX += velocityX * Time.deltaTime;
        speedY += velocityY * Time.deltaTime;

        pos = this.transform.position;
        // Speeds are subtracted, so positive values move the bomb left and down. Example:
        // startSpeedY 2 and velocityY 10 give a downward speed of 3 after 0.1 seconds.
        pos.y -= speedY * Time.deltaTime;
        pos.x -= speedX * Time.deltaTime;

        this.transform.position = pos;
    }
}
