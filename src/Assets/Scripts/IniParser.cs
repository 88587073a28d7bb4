using UnityEngine;

public class IniParser : MonoBehaviour
{   
}
