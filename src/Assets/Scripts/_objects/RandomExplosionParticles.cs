/*
 * At start, spawns a random number of prefabs picked from listOfParticles and gives each the same
 * X, Y and rotation speed ranges through ExplosionParticles.Setup.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomExplosionParticles : MonoBehaviour
{
public float xMin;
	public float xMax;

	public float yMin;
	public float yMax;

	public float rotationSpeedMin;
	public float rotationSpeedMax;

	public float numberOfParticlesMin;
	public float numberOfParticlesMax;

	public List<GameObject> listOfParticles;

	private float numberOfParticles;
	void Start ()
	{
		// The count is a float, so the loop runs once per integer below it; for example, 3.2
		// yields four spawns (i = 0 to 3).
		numberOfParticles = Random.Range (numberOfParticlesMin, numberOfParticlesMax);
		for (int i = 0; i < numberOfParticles; i++) {
			Instantiate (GetRandomExplosion (), transform.position, transform.rotation).GetComponent<ExplosionParticles> ().Setup (xMin, xMax, yMin, yMax, rotationSpeedMin, rotationSpeedMax);
		}
	}

	GameObject GetRandomExplosion()
	{
		return listOfParticles[Random.Range(0,listOfParticles.Count)];
	}

}
