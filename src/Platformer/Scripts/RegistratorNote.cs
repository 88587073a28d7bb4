using UnityEngine;

public class RegistratorNote : MonoBehaviour
{
    private void Awake()
    {
        Manager.playerNote = this;
    }
}
