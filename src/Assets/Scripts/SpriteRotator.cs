/*
 * Sets the z rotation to the given angle in degrees, replacing any earlier rotation.
 */
using UnityEngine;

public class SpriteRotator : MonoBehaviour
{
    public void RotateToPlayer(float _angle)
    {
        transform.rotation = Quaternion.Euler(0f, 0f, _angle);
    }
}
