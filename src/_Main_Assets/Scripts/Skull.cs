/*
 * Runs a boss built from a column of spine segments topped by a skull head. Start picks the shot
 * interval from the difficulty, spawns numberOfSpines segments as children, gives each a sway
 * range and speed scaled by its index over numberOfSpines, and lines the head up with the last
 * segment. Update first raises the head and segments until the head reaches skullStop, then loops
 * a telegraph animation and a bullet shot. Segments and head share this object's Health, and Die
 * replaces everything with explosions and a corpse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Skull : MonoBehaviour
{
    public Transform skull;
    public Transform skullStop;
    public Transform spineStartPos;
    public Transform corpsesPos;
    public int numberOfSpines;
    public GameObject spine;
    public GameObject corpses;
    public List<GameObject> spines;
    public float skullSpeed;
    public float moveSize;
    public float startPosStep;
    private Health health;
    public GameObject explosion;
    public GameObject soundOfExplosion;
    public AudioClip audioClip;
    public Animator anim;
    public GameObject bullet;
    public Transform shootPos;
    public float shootDelayEasy;
    public float shootDelayNormal;
    public float shootDelayHard;
    public float telegraphDelay;
    private float shootDelayCurrent, telegraphTimeCurrent, telegraphTimeMax, shootDelayMax;
    private bool isTelegraphActive;
    private bool starting = true;
    private void Start()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy: 
            shootDelayMax = shootDelayEasy;
            break;
            case Difficult.normal:
            shootDelayMax = shootDelayNormal;
            break;
            case Difficult.Hard:
            shootDelayMax = shootDelayHard;
            break;
        }
        // The telegraph fires telegraphDelay seconds before the shot: with shootDelayMax 3 and
        // telegraphDelay 1, the Shoot trigger comes at 2 s and the bullet at 3 s, and both timers
        // then count again from the shot.
        telegraphTimeMax = shootDelayMax - telegraphDelay;
        health = GetComponent<Health>();
        // direction and tempPosX carry across iterations: tempPosX is a running offset that
        // changes by startPosStep for each spine, and direction flips whenever a spine's x is
        // clamped at the edge of its range.
        bool direction = false;
        float tempPosX = 0;
        for (int i = 0; i < numberOfSpines; i++) 
        {
            if (direction)
                tempPosX += startPosStep;
            else
                tempPosX -= startPosStep;
            GameObject spineInstantiated = Instantiate(spine, spineStartPos.position, spineStartPos.rotation);
            SpriteRenderer sprRen = spineInstantiated.GetComponent<SpriteRenderer>();
            // Each later segment gets a higher sorting order, so it draws over those spawned
            // before it.
            sprRen.sortingOrder += i;
            // Segment i may sway within ±moveSize·i/numberOfSpines of this object's x, and its
            // speed is scaled by the same fraction; e.g. numberOfSpines 10, moveSize 4 and i 5
            // give ±2 and half speed, while segment 0 gets zero range and zero speed.
            spineInstantiated.GetComponent<Spine>().minXpos = transform.position.x - (moveSize * ((float)i / (float)numberOfSpines));
            spineInstantiated.GetComponent<Spine>().maxXpos = transform.position.x + (moveSize * ((float)i / (float)numberOfSpines));
            spineInstantiated.GetComponent<Spine>().speed *= ((float)i / (float)numberOfSpines);
            spineInstantiated.transform.parent = transform;
            // Both damage components point at this object's Health, so hits on any segment drain
            // the one pool checked in Update.
            spineInstantiated.GetComponent<HealthChild>().health = transform.GetComponent<Health>();
            spineInstantiated.GetComponent<ColorDamageDetector>().health = transform.GetComponent<Health>();

            // Starting SpineBlink at normalized time i/numberOfSpines offsets each segment's blink
            // phase along the column.
            spineInstantiated.GetComponent<Animator>().Play("SpineBlink",0, ((float)i / (float)numberOfSpines));
            Vector3 tmpPos = spineInstantiated.transform.position;
            if (direction)
            {
                tmpPos.x += tempPosX;
                // The new x is clamped to the same range given to the Spine component, so no
                // segment starts outside its sway bounds.
                if (tmpPos.x >= transform.position.x + (moveSize * ((float)i / (float)numberOfSpines)))
                {
                    tmpPos.x = transform.position.x + (moveSize * ((float)i / (float)numberOfSpines));
                    direction = false;
                }
            }
            else
            {
                tmpPos.x -= tempPosX;
                if (tmpPos.x <= transform.position.x - (moveSize * ((float)i / (float)numberOfSpines)))
                {
                    tmpPos.x = transform.position.x - (moveSize * ((float)i / (float)numberOfSpines));
                    direction = true;
                }
            }
            spineInstantiated.transform.position = tmpPos;
            spines.Add(spineInstantiated);
            // The head takes the last segment's fraction (numberOfSpines−1)/numberOfSpines for its
            // range and speed, and takes that segment's x, so the two start aligned horizontally.
            if (i == numberOfSpines - 1)
            {
                skull.GetComponent<Spine>().minXpos = transform.position.x - (moveSize * ((float)i / (float)numberOfSpines));
                skull.GetComponent<Spine>().maxXpos = transform.position.x + (moveSize * ((float)i / (float)numberOfSpines));
                skull.GetComponent<Spine>().speed *= ((float)i / (float)numberOfSpines);
                Vector3 tmpPos2 = skull.position;
                tmpPos2.x = tmpPos.x;
                skull.position = tmpPos2;
                
            }

        }

    }

    private void MoveSpineUp(float _speed, int _numberOfSpine)
    {
        // Moves only along y by _speed per second; the index must be below spines.Count, which
        // Start fills with numberOfSpines entries.
        Vector3 tmpPos1 = spines[_numberOfSpine].transform.position;
        tmpPos1.y += _speed * Time.deltaTime;
        spines[_numberOfSpine].transform.position = tmpPos1;
        
    }
    private void MoveToStartPos()
    {
        Vector3 tmpPos = skull.position;
        tmpPos.y += skullSpeed * Time.deltaTime;
        skull.position = tmpPos;
     

        // On reaching skullStop the head snaps to skullStop's y and z while keeping its own x, and
        // starting is cleared so Update switches to shooting.
        if (skull.position.y >= skullStop.position.y)
        {
            Vector3 tmpPos1 = skullStop.position;
            tmpPos1.x = skull.position.x;
            skull.position = tmpPos1;
            starting = false;
        }

        // Segments rise at skullSpeed·i/numberOfSpines, so segment 0 stays put and higher segments
        // climb faster.
        for (int i = 0; i < numberOfSpines; i++)
        {
            MoveSpineUp(skullSpeed * ((float)i / (float)numberOfSpines), i);
        }
    }

    private void Die()
    {
        // The explosion sound is spawned first, then one explosion per segment and one at the
        // head, before the corpse replaces the whole object.
        Instantiate(soundOfExplosion, transform.position, transform.rotation).GetComponent<SelfDestroySound>().SetUpSound(audioClip,false);

        for (int i = 0; i < numberOfSpines; i++)
        {
            Instantiate(explosion, spines[i].transform.position,spines[i].transform.rotation);
        }
        Instantiate(explosion, skull.position, skull.rotation);

        Instantiate(corpses, corpsesPos.position, corpsesPos.rotation);
        Destroy(gameObject);
    }

    private void Telegraph()
    {
        // While a telegraph is active this timer is frozen; Update clears the flag when the bullet
        // fires, so the next count starts from zero.
        if (isTelegraphActive)
            return;

        telegraphTimeCurrent += Time.deltaTime;
        if(telegraphTimeCurrent >= telegraphTimeMax)
        {
            telegraphTimeCurrent = 0;
            isTelegraphActive = true;
            anim.SetTrigger("Shoot");
        }
    }

    private void Update()
    {
        if (starting)
            MoveToStartPos();
        else
        {
            Telegraph();
            shootDelayCurrent += Time.deltaTime;
            if (shootDelayCurrent >= shootDelayMax)
            {
                shootDelayCurrent = 0;
                Instantiate(bullet, shootPos.position, shootPos.rotation);
                isTelegraphActive = false;
                anim.SetTrigger("Stop");

            }
        }
            

        // Removed without dying once the camera is more than 14 world units to its right.
        if (Camera.main.transform.position.x - transform.position.x > 14)
        {
            Destroy(gameObject);
        }

        if (health.health <= 0)
        {
            Die();
        }
    }

}
