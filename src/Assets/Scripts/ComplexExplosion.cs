/*
 * Plays a staged death explosion. Every delayMax seconds it spawns a random small explosion at a
 * random offset, at most one sound per soundDelayMin window, until numberOfExplosions are used up.
 * Then it spawns one random large explosion at the centre, destroys objectToDestroy and itself,
 * and leaves corpses behind. Camera shake through ChasePlayerCamera starts either in Start or
 * after explosionShakeDelayMax seconds.
 */
using UnityEngine;

public class ComplexExplosion : MonoBehaviour, IDeathExplosion
{
    public GameObject corpses;
    public GameObject soundObject;
    public GameObject objectToDestroy;

    public GameObject[] goExplosionsHalfed;
    public GameObject[] goExplosions;
    public AudioClip sound;

    public int numberOfExplosions;
    public int sortingLayer;
    public int audioChannel;

    public float delayMax;
    public float xRandomPosMin;
    public float xRandomPosMax;
    public float yRandomPosMin;
    public float yRandomPosMax;
    public float soundDelayMin;
    public float explosionShakeDelayMax;
    public float explosionShakeLenght;

    private float delayCurrent;
    private float soundDelayMinCurrent;

    private float explosionShakeDelayCurrent;

    private bool stopped = false;
    private bool canDoSound = false ;
    public  bool shake;
    void Start()
    {
        // A zero length makes the shake last the whole sequence; 5 explosions at 0.2 s gives 1
        // second.
        if (explosionShakeLenght == 0f)
        {
            explosionShakeLenght = numberOfExplosions * delayMax;
        }
        if (shake)
        {
            
            // The shake starts at once only when no shake delay is set; otherwise Update starts it
            // later.
            if (explosionShakeDelayMax == 0f)
            Camera.main.GetComponent<ChasePlayerCamera>().Shake(explosionShakeLenght);
        }
       
            // Lets the very first explosion play its sound.
            canDoSound = true;

    }

    public void SetUpExplosion(GameObject _go)
    {
        objectToDestroy = _go;
    }

    private GameObject GetRandomExplosion()
    {
        return goExplosions[Random.Range(0, goExplosions.Length)];
    }

    private GameObject GetRandomExplosionHalfed()
    {
        return goExplosionsHalfed[Random.Range(0, goExplosionsHalfed.Length)];

    }

    private Vector3 GetRandomPosition()
    {
        Vector3 _pos = transform.position;
        _pos.x += Random.Range(xRandomPosMin, xRandomPosMax);
        _pos.y += Random.Range(yRandomPosMin, yRandomPosMax);


        return _pos;


    }


    void Update()
    {
        // After a sound, the next one is allowed only once soundDelayMin seconds have passed.
        if (!canDoSound)
        {
            soundDelayMinCurrent += Time.deltaTime;
            if(soundDelayMinCurrent >= soundDelayMin)
            {
                soundDelayMinCurrent = 0f;
                canDoSound = true;
            }
               
        }

        // delayCurrent starts at zero and grows after this check, so the first small explosion
        // also waits delayMax seconds.
        if (delayCurrent >= delayMax && !stopped)
        {
            delayCurrent = 0f;
            numberOfExplosions -= 1;

            if (canDoSound && sound != null)
            {   
                // Only channels 0 and 2 play anything; any other value stays silent.
                if(audioChannel ==  0)
                Manager.globalAudio.PlaySound(sound);
                if (audioChannel == 2)
                    Manager.globalAudio2.PlaySound(sound);
                canDoSound = false;
            }



            
            GameObject _go = Instantiate(GetRandomExplosionHalfed(), GetRandomPosition(), transform.rotation);
            
            if (_go.GetComponent<ParticleSystemRenderer>() != null)
            {
                _go.GetComponent<ParticleSystemRenderer>().sortingOrder = sortingLayer;
            }
            _go.GetComponent<SpriteRenderer>().sortingOrder = sortingLayer;

            // The final large explosion is drawn one sorting order above the small ones.
            if (numberOfExplosions <= 0)
            {
                stopped = true;
                GameObject _go2 = Instantiate(GetRandomExplosion(), transform.position, transform.rotation);


                if (_go2.GetComponent<ParticleSystemRenderer>() != null)
                {
                    _go2.GetComponent<ParticleSystemRenderer>().sortingOrder = sortingLayer + 1;
                }
                _go2.GetComponent<SpriteRenderer>().sortingOrder = sortingLayer + 1;


                if (objectToDestroy != null)
                {
                    Destroy(objectToDestroy);
                    Destroy(gameObject);
                }
                else
                {
                    Destroy(gameObject);
                }

                // Unity destroys objects at the end of the frame, so this transform can still be
                // read here. The corpse copies its scale, so a mirrored object leaves a mirrored
                // corpse.
                if (corpses != null)
                {
                    GameObject _go3 = Instantiate(corpses, transform.position, transform.rotation);
                    _go3.transform.localScale = transform.localScale;
                }
            }


        }
        delayCurrent += Time.deltaTime;



        // Clearing shake makes the delayed shake fire only once.
        if (shake)
        {
            if (explosionShakeDelayMax != 0f) {
                explosionShakeDelayCurrent += Time.deltaTime;
                if (explosionShakeDelayCurrent >= explosionShakeDelayMax)
                {
                    shake = false;
                    Camera.main.GetComponent<ChasePlayerCamera>().Shake(explosionShakeLenght);
                }
            }
        }
      
    }
}
