/*
 * Each frame, moves the particles to where a 500-unit ray along local down hits layerMask; on a
 * miss they stay put.
 */
using UnityEngine;

public class BaseBossTailFireParticles : MonoBehaviour
{
	public LayerMask layerMask;
	public Transform particles;

	void Update ()
	{
		RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 500, layerMask);

		if(hit.collider != null)
		{
			particles.position = hit.point;
		}
	}
}
