/*
 * Drives a laser in two steps: SetPointerActive shows the pointer, then SetLaserActive swaps it
 * for the beam sprite and particles. After activeTimeMax seconds of unpaused play, everything
 * hides again.
 */
using UnityEngine;

public class BOSS_TANK_LaserBeam : MonoBehaviour
{
    public Transform pointer;
    public SpriteRenderer spRenderer;
    public ParticleSystem partSys;

    public float activeTimeMax;
    private float activeTimeCurrent;

    private bool laserActivated;

    // Start is called before the first frame update
    void Start()
    {
        SetAllInactive();
    }

    public void SetLaserActive()
    {
        laserActivated = true;

        partSys.Play();
        spRenderer.gameObject.SetActive(true);
        pointer.gameObject.SetActive(false);
    }

    public void SetPointerActive()
    {
        pointer.gameObject.SetActive(true);
    }

    void SetAllInactive()
    {
        partSys.Stop();
        spRenderer.gameObject.SetActive(false);
        pointer.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Returning here freezes the beam timer while the game is paused, so pauses don't shorten
        // the beam.
        if (Manager.GetPauseState())
        {
            return;
        }

        if (laserActivated)
        {
            activeTimeCurrent += Time.deltaTime;
            if (activeTimeCurrent >= activeTimeMax)
            {
                SetAllInactive();
                activeTimeCurrent = 0;
                laserActivated = false;
            }
        }
    }
}
