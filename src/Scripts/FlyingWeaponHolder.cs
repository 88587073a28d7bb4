/*
 * Flies a weapon carrier along one axis at speed while it bobs on a sine wave across the other
 * axis around its starting coordinate. When its health reaches zero, it spawns a weapon prefab, an
 * explosion and an explosion sound in its place and destroys itself. Lifetime and movement both
 * freeze while the game is paused.
 */
using UnityEngine;

public class FlyingWeaponHolder : MonoBehaviour
{
    public SpriteRenderer spRenderer;
    public GameObject explosion;
    public GameObject soundOfExplosion;
    public GameObject randomWeapon;
    public Health health;
    public float speed;
    public float lifeTimeMax;
    float lifeTimeCurrent;
    public float amplitude;
    public float period;
    public float phase;
    float startYPos;
    float startXPos;
    Vector2 pos;
    public bool vertical;
    // Start is called before the first frame update
    void Start()
    {
        startYPos = transform.position.y;
        startXPos = transform.position.x;
    }
    float frequency;
    float angularFrequency;
    float elapsedTime;

    float SmoothSineWave()
    {
        if ((1 / period) != frequency)
        {
            frequency = 1 / period;
            angularFrequency = Mathf.PI * 2f * frequency;
        }

        elapsedTime += Time.deltaTime;

        float omegaT = angularFrequency * elapsedTime;

        return amplitude * Mathf.Sin(omegaT + phase);


    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }

        lifeTimeCurrent += Time.deltaTime;
        // On expiry, a visible carrier is killed through its health so it explodes and drops its
        // weapon in this same frame; an off-screen one is simply removed with no drop.
        if(lifeTimeCurrent >= lifeTimeMax)
        {
            if(spRenderer.isVisible)
            {

                health.health = 0;
            }
            else
            {
                Destroy(gameObject);
            }
            
        }
        if (health.health <= 0)
        {
            Instantiate(randomWeapon, transform.position, transform.rotation);
            Instantiate(explosion, transform.position, transform.rotation);
            Instantiate(soundOfExplosion, transform.position, transform.rotation);
            Destroy(gameObject);

        }
        else
        {
            // Vertical carriers move along y and sway in x; horizontal ones move along x and bob
            // in y, each at speed units per second.
            if(vertical)
            {
                pos = transform.position;
                pos.y += Time.deltaTime * speed;
                pos.x = startXPos + SmoothSineWave();
                transform.position = pos;
            }
            else
            {
                pos = transform.position;
                pos.x += Time.deltaTime * speed;
                pos.y = startYPos + SmoothSineWave();
                transform.position = pos;
            }
            
        }
        
    }
}
