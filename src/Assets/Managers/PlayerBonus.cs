using UnityEngine;

public class PlayerBonus : MonoBehaviour
{
    public AudioSource levelUpSound;

    public void PlayLevelUp()
    {
        levelUpSound.Play();
    }
}
