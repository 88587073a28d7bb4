// Stand-in for the Unity engine (TextMeshPro package), not the engine: the input validator base the scripts derive from.
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
