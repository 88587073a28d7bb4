/*
 * Keeps world rotation at zero, reapplied every Update to cancel any parent rotation.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    Quaternion zeroRot;

    void Start()
    {
        zeroRot = Quaternion.Euler(0, 0, 0);
        this.transform.rotation = zeroRot;
    }


    void Update()
    {
        this.transform.rotation = zeroRot;
    }
}
