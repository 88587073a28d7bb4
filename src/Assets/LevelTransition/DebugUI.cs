using UnityEngine;

public class DebugUI : MonoBehaviour
{
    //The level's clock, carried to the level's results
    public static float timeCurrent;

    void Update()
    {
        timeCurrent += Time.deltaTime;
    }
}
