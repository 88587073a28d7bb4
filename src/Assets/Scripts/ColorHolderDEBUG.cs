/*
 * Holds a single Color value set in the Inspector and has no behaviour.
 */
using UnityEngine;

public class ColorHolderDEBUG : MonoBehaviour
{
    public Color lndfkjg;
}
