/*
 * Detaches its two child bullets to the scene root, then destroys only this parent object.
 */
using UnityEngine;

public class PlayerDoubleBullet : MonoBehaviour
{
    public Transform bulletUp;
    public Transform bulletDown;
    
    void Start()
    {
        bulletUp.parent = null;
        bulletDown.parent = null;
        Destroy(gameObject);
    }

}
