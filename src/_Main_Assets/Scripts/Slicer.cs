/*
 * Cycles a hazard through closed, open and pre-close phases, each lasting its own configured time
 * and firing the matching animator trigger on entry. EnableKiller, OpenTheGate and SpawnParticles
 * toggle the killer and blocker objects and play particles when called from outside, and the
 * object destroys itself once no camera renders it.
 */
using UnityEngine;

public class Slicer : MonoBehaviour
{

    public Animator anim;
    public ParticleSystem particles;
    private bool preClose, open, closed = true;
    public float openTimeMax, closeTimeMax, preCloseTimeMax;
    private float openTimeCurrent, preCloseTimeCurrent;
    /// <summary>
    /// Public, so a nonzero starting value set in the Inspector shortens only the first closed
    /// phase.
    /// </summary>
    public float closeTimeCurrent;
    public GameObject killer;
    public GameObject blocker;
    

    void Start()
    {
        
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void EnableKiller()
    {
        killer.SetActive(true);
    }

    public void OpenTheGate()
    {
        blocker.SetActive(false);
    }

    public void SpawnParticles()
    {
        particles.Play();
        killer.SetActive(false);
        blocker.SetActive(true);
    }

    void Update()
    {
        // The three checks run in sequence each frame, so a phase entered this frame already adds
        // this frame's deltaTime to its own timer.
        if (closed)
        {
            closeTimeCurrent += Time.deltaTime;
            if (closeTimeCurrent >= closeTimeMax)
            {
                open = true;
                closed = false;
                closeTimeCurrent = 0;
                anim.SetTrigger("Open");
            }
        }

        if (open)
        {
            openTimeCurrent += Time.deltaTime;
            if (openTimeCurrent >= openTimeMax)
            {
                open = false;
                preClose = true;
                openTimeCurrent = 0;
                anim.SetTrigger("PreClose");
            }
        }

        if (preClose)
        {
            preCloseTimeCurrent += Time.deltaTime;
            if (preCloseTimeCurrent >= preCloseTimeMax)
            {
                closed = true;
                preClose = false;
                preCloseTimeCurrent = 0;
                anim.SetTrigger("Close");
            }
        }
    }
}
