/*
 * Moves a drop at the constant velocity set by SetMeUp and draws it as a six-point LineRenderer
 * through its current and last five positions. With isDetectingSurface set, a line cast over the
 * last frame's motion finds surfaces on layerMask, spawns the impact prefab and destroys the drop.
 */
using UnityEngine;

public class RainDrop : MonoBehaviour
{
	public GameObject impactDefault;

	public float xSpeed;
	public float ySpeed;
	public float addY;

	public LineRenderer lineRenderer;
	Vector2 pos;

	private Vector3 lastPos;
	private Vector3 lastPos1;
	private Vector3 lastPos2;
	private Vector3 lastPos3;
	private Vector3 lastPos4;

	public bool isDetectingSurface;

	public LayerMask layerMask;
	// Use this for initialization
	void Start ()
	{
		lastPos = transform.position;
		lastPos1 = transform.position;
		lastPos2 = transform.position;
		lastPos3 = transform.position;
		lastPos4 = transform.position;
		// Caps every drop's lifetime at two seconds, whether or not it hits anything.
		Destroy (gameObject, 2);
	}

	public void SetMeUp(float _x,float _y,float _width)
	{
		xSpeed = _x;
		ySpeed = _y;
		lineRenderer.startWidth = _width;
		lineRenderer.endWidth = _width;
	}

	void LineRender()
	{
		// The LineRenderer needs at least six positions: index 5 is the head and index 0 the
		// oldest.
		lineRenderer.SetPosition (5, transform.position);
		lineRenderer.SetPosition (4, lastPos);
		lineRenderer.SetPosition (3, lastPos1);
		lineRenderer.SetPosition (2, lastPos2);
		lineRenderer.SetPosition (1, lastPos3);
		lineRenderer.SetPosition (0, lastPos4);
	}

	void SetLastPos()
	{
		
		lastPos4 = lastPos3;
		lastPos3 = lastPos2;
		lastPos2 = lastPos1;
		lastPos1 = lastPos;
		lastPos = transform.position;

	}

	void Move()
	{
		pos = transform.position;
		pos.x += xSpeed * Time.deltaTime;
		pos.y += ySpeed * Time.deltaTime;
        // Assigning the Vector2 back sets Z to 0.
        transform.position = pos;
	}

	void DetectSerface()
	{
        RaycastHit2D _hit;
		_hit = Physics2D.Linecast(lastPos, transform.position,layerMask);
		if(_hit.collider != null)
		{
            var _impactPos = _hit.point;
            transform.position = _hit.point;
            // addY raises only the impact spawn point, not the drop.
            _impactPos.y += addY;
            Instantiate (impactDefault, _impactPos, Quaternion.Euler (0, 0, 0));
            Destroy (gameObject);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// lastPos is saved before Move, so the linecast covers exactly this frame's step.
		SetLastPos ();
		Move ();
		if (isDetectingSurface) {
			DetectSerface ();
		}
		LineRender ();
	}
}
