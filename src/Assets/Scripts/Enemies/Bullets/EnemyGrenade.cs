/*
 * A physics grenade. Its first collision adds an impulse toward the player, and later collisions
 * do not. Every collision restarts the audio source with a random clip. After lifeTimeMax seconds
 * it spawns a random explosion prefab and destroys itself.
 */
using UnityEngine;

public class EnemyGrenade : MonoBehaviour
{
    public float lifeTimeMax;
    public float forceAddedAtCollision;

    private float lifeTimeCurrent;

    public GameObject[] goExplosions;
    Rigidbody2D rigidBody;
    public AudioSource source;
    public AudioClip[] soundsToPlay;

    private bool bounced;    

    // Start is called before the first frame update
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        // This replaces any AudioSource assigned in the inspector with the one on this object.
        source = GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D()
    {
        if (!bounced)
        {
            // Casting to Vector2 drops z, so the impulse acts only in the 2D plane and is
            // normalised before scaling.
            Vector2 vector = (Vector2)Manager.player.transform.position - (Vector2)transform.position;
            vector.Normalize();
            rigidBody.AddForce(vector * forceAddedAtCollision, ForceMode2D.Impulse);
            bounced = true;
        }
        if (source.isPlaying)
        {
            source.Stop();
        }
        source.clip = GetRandomClip();
        source.Play();
    }

    AudioClip GetRandomClip()
    {
        // The int Range excludes its upper bound, so every index is valid; an empty array makes
        // the index 0 out of range.
        return soundsToPlay[Random.Range(0, soundsToPlay.Length)];
    }

    void Explode()
    {        
        Instantiate(GetRandomExplosion(), transform.position, transform.rotation);
        Destroy(gameObject);
    }

    private GameObject GetRandomExplosion()
    {
        return goExplosions[Random.Range(0, goExplosions.Length)];
    }

    // Update is called once per frame
    void Update()
    {      
        lifeTimeCurrent += Time.deltaTime;
        if (lifeTimeCurrent >= lifeTimeMax)
        {
            Explode();
        }
    }
}
