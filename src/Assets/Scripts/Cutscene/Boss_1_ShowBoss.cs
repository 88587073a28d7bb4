using UnityEngine;

public class Boss_1_ShowBoss : MonoBehaviour
{
    public ChasePlayerCamera cam;
    public GameObject boss;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Waits for the camera to stop moving, then activates the boss. Destroying this object
        // makes the activation run once.
        if (!cam.changingPosition)
        {
            boss.GetComponent<AI_BOSS_1>().activated = true;
            Destroy(gameObject);
        }
    }
}
