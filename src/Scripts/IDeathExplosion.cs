/*
 * Declares a single method, SetUpExplosion, which takes a GameObject.
 */
using UnityEngine;

public interface IDeathExplosion
{
    void SetUpExplosion(GameObject _go);
}
