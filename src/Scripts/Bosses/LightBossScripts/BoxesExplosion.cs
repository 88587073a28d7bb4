/*
 * Spawns a sound object that plays audioClip, then destroys this explosion five seconds later.
 */
using UnityEngine;

public class BoxesExplosion : MonoBehaviour
{
    public GameObject sound;

    public AudioClip audioClip;

    // Use this for initialization
    void Start()
    {


        GameObject go = Instantiate(sound);
        go.GetComponent<SelfDestroySound>().SetUpSound(audioClip, false);
        Destroy(gameObject, 5);
    }
}
