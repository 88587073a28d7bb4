/*
 * Unity component holding a waitMax field, with empty Start and Update methods.
 */
using UnityEngine;

public class PlayerControllerKostil : MonoBehaviour
{
    public float waitMax;
    float waitCurrent;
    bool isStarted;

    void Start()
    {
        
    }

    void Update()
    {
    }
}
