/*
 * Switches two particle systems between low and high emission rate and start speed, or stops both.
 */
using UnityEngine;

public class BOSS_TANK_smoke : MonoBehaviour
{
    public float emissionLowRate;
    public float emissionHightRate;

    public float speedLow;
    public float speedHight;
    
    public ParticleSystem part0;
    public ParticleSystem part1;

    private ParticleSystem.EmissionModule emissionModule0;
    private ParticleSystem.EmissionModule emissionModule1;

    private ParticleSystem.MainModule mainModule0;
    private ParticleSystem.MainModule mainModule1;

    // Start is called before the first frame update
    void Start()
    {
        // Module structs are handles onto the live particle system, so the setters below write
        // through these cached copies. Start must run before either setter is called.
        emissionModule0 = part0.emission;
        mainModule0 = part0.main;
        emissionModule1 = part1.emission;
        mainModule1 = part1.main;
    }

    public void SetSmokeHight()
    {
        emissionModule0.rateOverTime = emissionHightRate;
        mainModule0.startSpeed = speedHight;
        emissionModule1.rateOverTime = emissionHightRate;
        mainModule1.startSpeed = speedHight;
    }

    public void SetSmokeLow()
    {
        emissionModule0.rateOverTime = emissionLowRate;
        mainModule0.startSpeed = speedLow;
        emissionModule1.rateOverTime = emissionLowRate;
        mainModule1.startSpeed = speedLow;
    }

    public void StopAll()
    {
        part0.Stop();
        part1.Stop();
    }
}
