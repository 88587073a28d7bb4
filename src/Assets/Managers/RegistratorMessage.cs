/*
 * Registers its object as Manager.playerMessage when it wakes.
 */
using UnityEngine;

public class RegistratorMessage : MonoBehaviour
{
    private void Awake()
    {
        Manager.playerMessage = this;
    }
}
