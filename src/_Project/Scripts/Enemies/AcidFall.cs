/*
 * Cycles an acid emitter between waiting and firing. After delayWaitingMax seconds it plays a
 * sound, then for delayFiringMax seconds it spawns an acid object every delaySubFiringMax seconds,
 * each one sorted one layer above the last. Particles start timeParticlesMax seconds before each
 * firing and stop when it ends. Difficulty lengthens the wait on Easy and Normal. Unless
 * becomeVisibleByCommand is set, the emitter starts running only once it is visible, and it
 * destroys itself when it leaves view unless destroyByCommand is set.
 */
using UnityEngine;

public class AcidFall : MonoBehaviour
{
    public AudioSource audioSource;
    public ParticleSystem particles;
    public GameObject acid;

    public float delayWaitingMax;
    public float delayFiringMax;
    public float delaySubFiringMax;

    public float timeParticlesMax;

    public float delayWaitingStart;

    private float delayWaitingCurrent;
    private float delayFiringCurrent;
    private float delaySubFiringCurrent;

    private bool waiting;
    private bool firing;

    public Transform firePos;

    public int layerOfAcidSprite;
    private int layerOfAcidSpriteCurrent;


    public bool destroyByCommand;
    public bool becomeVisibleByCommand;

    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();


        // The first wait is shortened by delayWaitingStart: with a wait of 4 and a start of 1, the
        // first firing comes after 3 seconds.
        delayWaitingCurrent = delayWaitingStart;
        layerOfAcidSpriteCurrent = layerOfAcidSprite;
        waiting = true;
        if (!becomeVisibleByCommand)
        {
            enabled = false;
        }
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                {
                    // Easy doubles the wait and Normal multiplies it by 1.5, so a wait of 4
                    // seconds becomes 8 or 6; Hard keeps 4.
                    delayWaitingMax *= 2f;
                }
                break;
            case Difficult.normal:
                {
                    delayWaitingMax = delayWaitingMax * 1.5f;
                }
                break;
            case Difficult.Hard:
                {

                }
                break;
            default:
                break;
        }

    }

    private void OnBecameVisible()
    {
        if (!becomeVisibleByCommand)
        {
            enabled = true;
        }
    }

    private void OnBecameInvisible()
    {
        if (!destroyByCommand)
        {
            Destroy(gameObject);
        }
    }

    private void Shoot()
    {
        GameObject tempObject = Instantiate(acid, firePos.position, firePos.rotation);
        tempObject.GetComponent<SpriteRenderer>().sortingOrder = layerOfAcidSpriteCurrent;
    }

    // Update is called once per frame
    void Update()
    {
        if (waiting)
        {
            delayWaitingCurrent += Time.deltaTime;
            if (particles.isStopped)
            {

                // Example: with a wait of 6 and timeParticlesMax 2, the particles start once 4
                // seconds have passed.
                if ((delayWaitingMax - delayWaitingCurrent) <= timeParticlesMax)
                {
                    particles.Play();
                }
            }
            if (delayWaitingCurrent >= delayWaitingMax)
            {

                delayWaitingCurrent = 0;
                waiting = false;
                firing = true;

                audioSource.Play();
            }
        }
        // This is not an else branch, so firing begins in the same frame that the wait ends.
        if (firing)
        {
            delayFiringCurrent += Time.deltaTime;

            // After this reset, the sub-timer below still adds this frame's time, so the next
            // firing starts with one frame already counted.
            if (delayFiringCurrent >= delayFiringMax)
            {
                particles.Stop();
                delaySubFiringCurrent = 0f;
                delayFiringCurrent = 0;
                firing = false;
                waiting = true;
                layerOfAcidSpriteCurrent = layerOfAcidSprite;
            }

            delaySubFiringCurrent += Time.deltaTime;

            if (delaySubFiringCurrent >= delaySubFiringMax)
            {

                // The layer is raised before the shot, so with layerOfAcidSprite 5 the drops are
                // sorted 6, 7, 8 and so on until firing ends and the layer resets to 5.
                layerOfAcidSpriteCurrent++;
                delaySubFiringCurrent = 0f;
                Shoot();


            }


        }
    }
}
