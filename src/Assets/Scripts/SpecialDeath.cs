/*
 * Holds a delegate that Initialize calls with the given object; with none set, Initialize does
 * nothing.
 */
using UnityEngine;

public class SpecialDeath : MonoBehaviour
{
    public delegate void Del(GameObject _go);

    public SpecialDeath.Del myDelegate;

    public void Initialize(GameObject _go)
    {
        myDelegate?.Invoke(_go);
    }
}
