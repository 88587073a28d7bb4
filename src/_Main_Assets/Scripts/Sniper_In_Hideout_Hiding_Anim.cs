/*
 * Forwards RollOut and Hide calls from this object to the AI_Sniper_In_Hideout in mainScript.
 */
using UnityEngine;

public class Sniper_In_Hideout_Hiding_Anim : MonoBehaviour

{
    public AI_Sniper_In_Hideout mainScript;
    
    void Start()
    {

    }

    public void RollOut()
    {
        mainScript.RollOut();
    }

    public void Hide()
    {
        mainScript.Hide();
    }

}
