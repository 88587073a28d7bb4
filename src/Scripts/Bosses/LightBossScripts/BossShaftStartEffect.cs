/*
 * Switches a boss shaft effect from burning to smoking. StartAll plays the fire particles and
 * sparks. StopFire stops them, briefly plays the aftersmoke, and turns the same particle system
 * into drifting smoke with the given velocity and the smoke material's tile grid. It then starts
 * the separate smoke system and hides the fire object.
 */
using UnityEngine;

public class BossShaftStartEffect : MonoBehaviour
{
    public GameObject fireParticles;
    public ParticleSystem particles, sparks, smokeParticles, fakeAftersmoke;
    public ParticleSystemRenderer particleRenderer;
    public Material smokeMaterial;
    public int numberOfTilesXSmoke;

    public int numOfTilesY;

    public float velocSmokex, velocSmokey;

    public float min, max;

	
    public void StartAll()
    {
        particles.Play();
        sparks.Play();
    }

    public void StopFire()
    {
        particles.Stop();
        sparks.Stop();


        fakeAftersmoke.Play();
        fakeAftersmoke.Stop();

        var velocityOverLifetimeModule = particles.velocityOverLifetime;
        velocityOverLifetimeModule.enabled = true;
        velocityOverLifetimeModule.x = velocSmokex;
        velocityOverLifetimeModule.y = velocSmokey;

         var textureSheetAnimationModule1 = particles.textureSheetAnimation;
        textureSheetAnimationModule1.enabled = true;

        // The shared renderer gets the smoke material here, so the tile counts set next must match
        // that material's sheet layout.
        particleRenderer.material = smokeMaterial;

        textureSheetAnimationModule1.numTilesX = numberOfTilesXSmoke;


        textureSheetAnimationModule1.numTilesY = numOfTilesY;

        smokeParticles.Play();

        fireParticles.SetActive(false);
    }
}
