/*
 * Spins a Rigidbody around its local X axis with the up and down arrows. It feeds the resulting
 * spin rate, scaled and clamped, into the _MotionAmount shader property of motionVectorRenderer's
 * material.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	private Rigidbody m_Rigidbody;

	private static class Uniforms
	{
		/// <summary>
		/// The property ID is looked up once, so SetFloat does not hash the name every frame.
		/// </summary>
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
    // Use this for initialization
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100;
    }
    // Update is called once per frame
    void Update()
    {
			if (Input.GetKey (KeyCode.UpArrow))
			{
				m_Rigidbody.AddRelativeTorque (new Vector3 (-1f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
			}
			else if (Input.GetKey (KeyCode.DownArrow))
			{
				m_Rigidbody.AddRelativeTorque (new Vector3 (1f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
			}

			// The sign is flipped and the value divided by 100; for example, an angular velocity x
			// of -50 gives 0.5, which the clamp below cuts to 0.25.
			float speed = -m_Rigidbody.angularVelocity.x/100;

			if (motionVectorRenderer)
			{
				motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f, 0.25f));
			}
    }

}
