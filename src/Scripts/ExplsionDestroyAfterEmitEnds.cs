using UnityEngine;

public class ExplsionDestroyAfterEmitEnds : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject objectToDestroy;
    ParticleSystem parts;
    float totalDuration;

    void Start()
    {
        parts = GetComponent<ParticleSystem>();
        // Emission duration plus the longest start lifetime lets the last particle finish. For
        // example, 1 s + 2 s gives 3 s.
        totalDuration = parts.main.duration + parts.main.startLifetime.constantMax;

        Destroy(objectToDestroy, totalDuration);
    }
}
