using UnityEngine;

public class ForestUndergrounfTelegraph : MonoBehaviour
{
    public Animator anmi;
    public AI_Turret_Underground ai;
    public float warningTime;
    private bool activated;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The activated flag makes "On" fire once per cycle instead of every frame inside the
        // warning window.
        if(ai.GetTimeMax() - ai.GetCurrentTime() <= warningTime && !activated)
        {
            activated = true;
            anmi.SetTrigger("On");
        }
        // This is an exact comparison, so the flag re-arms only on a frame where the turret's
        // timer reads exactly 0.
        if(ai.GetCurrentTime() == 0f)
        {
            activated = false;
        }
    }
}
