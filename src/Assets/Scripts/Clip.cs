/*
 * Plays a timed reveal. It waits startDelay seconds, then activates letterI, letterR, letterO and
 * letterN in turn, and finally wordMeat together with explosions. One timer, currentDelay, is
 * shared by all steps and reset to zero after each activation, so every delay is counted from the
 * previous step. The flags make the steps run strictly in order, at most one per frame, and after
 * the last step Update does nothing.
 */
using UnityEngine;

public class Clip : MonoBehaviour
{

    public GameObject letterI;
    public GameObject letterR;
    public GameObject letterO;
    public GameObject letterN;
    public GameObject wordMeat;
    public GameObject explosions;

    public float delayI;
    public float delayR;
    public float delayO;
    public float delayN;
    public float delayMeat;

    public float startDelay;

    private float currentDelay ;
    private float startDelayCurrent = 0;

    private bool b_I = false;
    private bool b_R = false;
    private bool b_O = false;
    private bool b_N= false;
    private bool b_Meat = false;
    private bool start = false;

    void Start()
    {

    }

    void Update()
    {
        // The start delay is counted first. The frame that ends it returns before any letter timer
        // advances.
        if (!start)
        {
            startDelayCurrent += Time.deltaTime;
            if (startDelayCurrent >= startDelay)
            {
                start = true;
            }
            return;
        }

        if (!b_I)
        {
            currentDelay += Time.deltaTime;
            if (currentDelay >= delayI)
            {
                b_I = true;
                currentDelay = 0f;
                letterI.SetActive(true);
            }
        }
        else if (!b_R)
        {
            currentDelay += Time.deltaTime;
            if (currentDelay >= delayR)
            {
                b_R = true;
                currentDelay = 0f;
                letterR.SetActive(true);
            }
        }
        else if (!b_O)
        {
            currentDelay += Time.deltaTime;
            if (currentDelay >= delayO)
            {
                b_O = true;
                currentDelay = 0f;
                letterO.SetActive(true);
            }
        }
        else if (!b_N)
        {
            currentDelay += Time.deltaTime;
            if (currentDelay >= delayN)
            {
                b_N = true;
                currentDelay = 0f;
                letterN.SetActive(true);
            }
        }
        else if (!b_Meat)
        {
            // The last step shows the word and the explosions on the same frame.
            currentDelay += Time.deltaTime;
            if (currentDelay >= delayMeat)
            {
                b_Meat = true;
                currentDelay = 0f;
                wordMeat.SetActive(true);
                explosions.SetActive(true);
            }
        }
    }
}
