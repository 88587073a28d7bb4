using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public int lives;
}
