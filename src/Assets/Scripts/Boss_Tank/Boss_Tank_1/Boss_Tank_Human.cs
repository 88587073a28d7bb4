/*
 * Starts the battle on Start by making health mortal, clearing the boss's startAnimation, and
 * deactivating this object. HumanOut plays Hide and queues the deserialized script.
 */
using UnityEngine;

public class Boss_Tank_Human : MonoBehaviour
{
    public Health health;
    public Animator anim;

    public AI_BOSS_TANK boss;

    public TextAsset script;

    // Start is called before the first frame update
    void Start()
    {
        StartBattle();
    }

    public void HumanOut()
    {
        anim.SetTrigger("Hide");
        Manager.actionQueue.LoadAction(Serializator.DeXml(script));
    }

    public void StartBattle()
    {
        health.immortal = false;
        boss.startAnimation = false;
        gameObject.SetActive(false);
    }
}
