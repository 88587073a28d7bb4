using UnityEngine;

/// <summary>
/// Queues the death dialog once, after more than time seconds. stop latches so it never runs again.
/// </summary>
public class Boss_Tank_Dialog : MonoBehaviour
{
    public float time;
    private float timeCurrent;

    public TextAsset deathDialog;

    private bool stop;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (stop)
        {
            return;
        }

        timeCurrent += Time.deltaTime;

        if (timeCurrent > time)
        {
            stop = true;
            Manager.actionQueue.LoadAction(Serializator.DeXml(deathDialog));
        }
    }
}
