/*
 * Switches the boss's large laser between firing and stopped. StartFire plays the sound, beam and
 * spark particles and enables the damage collider. StopFire stops them, disables the collider, and
 * can turn the beam's leftover particles into smoke. Both methods set the main particle system's
 * velocity, tile count and material.
 */
using UnityEngine;

public class ShaftBossBigLaser : MonoBehaviour
{
    public AudioSource source;
    public Material normalMaterial;
    public Material smokeMaterial;
    public ParticleSystem particles;
    public ParticleSystem sparks;

    public ParticleSystem smokeParticles;
    public ParticleSystemRenderer particleRenderer;

    public GameObject damageCollider;

    public int numberOfTilesXNormal;
    public int numberOfTilesXSmoke;

    public float velocNormalx;
    public float velocNormaly;
    public float velocSmokex;
    public float velocSmokey;
    public void StopFire(bool _needSmoke)
    {
        source.Stop();

        particles.Stop();
        sparks.Stop();
        if (_needSmoke)
        {
            // Stop only halts emission, so particles still alive take on the smoke velocity, tile
            // count and material set here, while smokeParticles adds more.
            ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = particles.velocityOverLifetime;
            velocityOverLifetime.enabled = true;

            velocityOverLifetime.x = velocSmokex;
            velocityOverLifetime.y = velocSmokey;
            ParticleSystem.TextureSheetAnimationModule textureSheetAnimation = particles.textureSheetAnimation;
            textureSheetAnimation.enabled = true;

            particleRenderer.material = smokeMaterial;

            textureSheetAnimation.numTilesX = numberOfTilesXSmoke;

            smokeParticles.Play();
        }
        damageCollider.SetActive(false);
    }

    public void StartFire()
    {
        source.Play();

        // These values are written again here because a StopFire with smoke leaves the smoke
        // settings in place.
        ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = particles.velocityOverLifetime;
        velocityOverLifetime.enabled = true;

        velocityOverLifetime.x = velocNormalx;
        velocityOverLifetime.y = velocNormaly;

        ParticleSystem.TextureSheetAnimationModule textureSheetAnimation = particles.textureSheetAnimation;
        textureSheetAnimation.enabled = true;

        textureSheetAnimation.numTilesX = numberOfTilesXNormal;

        particleRenderer.material = normalMaterial;

        particles.Play();
        sparks.Play();

        damageCollider.SetActive(true);
    }
}
