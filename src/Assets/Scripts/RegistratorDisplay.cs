using UnityEngine;

public class RegistratorDisplay : MonoBehaviour
{
    private void Awake()
    {
        Manager.playerDisplay = this;
    }
}
