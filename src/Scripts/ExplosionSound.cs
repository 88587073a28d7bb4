using UnityEngine;

public class ExplosionSound : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject go;
    public AudioClip audioClip;

    void Start()
    {
        // The sound plays from a separately spawned object, so it can outlive this explosion. go
        // must carry SelfDestroySound.
        GameObject gameObj = Instantiate(go, transform.position, transform.rotation);
        gameObj.GetComponent<SelfDestroySound>().SetUpSound(audioClip);

    }
}
