/*
 * Detaches the object to the scene root on its first frame and keeps its world position.
 */
using UnityEngine;

public class SetParent : MonoBehaviour
{

    void Start()
    {
        transform.parent = null;
    }
}
