using UnityEngine;

/// <summary>
/// Only exposes an AudioSource field; its Start and Update have empty bodies.
/// </summary>
public class DemoMusicController : MonoBehaviour
{
    public AudioSource audioSource;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
