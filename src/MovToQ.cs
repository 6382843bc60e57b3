using UnityEngine;


/// <summary>
/// Moves along a cubic Bezier curve from the current position through control points b and c to d;
/// vel is the fraction of the curve per second.
/// </summary>
public class MovToQ : MonoBehaviour
{
	public delegate void VoidCallback();

	private Vector3      a;
    private Vector3      b;
    private Vector3      c;
    private Vector3      d;
    public float        vel;
    private VoidCallback cb;
    private bool         mov;
    private float        t;

	void Start()
    {
	}

	public void GoTo(Vector3 b, Vector3 c, Vector3 d, VoidCallback cab)
    {
		cb        = cab;
		this.a    = transform.position;
		this.b    = b;
		this.c    = c;
		this.d    = d;
		this.t    = 0;
		mov       = true;
	}

	void Update()
    {
		if (!mov)
			return;

		t += Time.deltaTime * vel;
		if (t >= 1)
        {
			t = 1;
			// The callback runs before this frame's position is set; unless it starts another move,
			// the position is still set to the end point after it.
			mov = false;
			if (cb != null)
				cb();
		}

		float tt = 1 - t;

		transform.position = a * (tt * tt * tt) + 
							 b * (tt * tt * t * 3) +
							 c * (tt * t * t * 3) + 
							 d * (t * t * t);
	}
}
