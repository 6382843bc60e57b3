using UnityEngine;

/// <summary>
/// Makes an animal wander: it moves to a random point of the box minRange..maxRange (world
/// space) over a random duration of minDuration..maxDuration with the movementType easing, then
/// picks the next point. Optionally it aims rotateScr at the point and sets a random speed
/// (minSpeed..maxSpeed) on the animator's float parameterName; an empty name leaves the animator
/// alone.
/// </summary>
public class RandomMovement : MonoBehaviour
{
    public float minDuration = 4f;
    public float maxDuration = 8f;
    public Vector3 minRange;
    public Vector3 maxRange;
    public bool rotates;
    public RotateTowards rotateScr;
    public bool animateSpeed;
    public float minSpeed = 1f;
    public float maxSpeed = 1f;
    public LERP_TYPE movementType = LERP_TYPE.SMOOTHSTEP;
    public Animator animator;
    public string parameterName = "speed";

    Vector3 from;
    Vector3 to;
    float duration;
    float t;
    bool moving;
    Transform point;

    void Update()
    {
        if (!moving)
            Reset();

        t += Time.deltaTime / duration;
        transform.position = Vector3.Lerp(from, to, LerpUtils.Lerp(t, movementType));
        if (t >= 1f)
            moving = false;
    }

    /// <summary>
    /// Starts a new leg from where the object is now, e.g. after other code has moved it.
    /// </summary>
    public void Reset()
    {
        from = transform.position;
        to = new Vector3(Random.Range(minRange.x, maxRange.x), Random.Range(minRange.y, maxRange.y), Random.Range(minRange.z, maxRange.z));
        duration = Mathf.Max(0.01f, Random.Range(minDuration, maxDuration));
        t = 0f;
        moving = true;

        if (rotates && rotateScr != null)
        {
            if (point == null)
                point = new GameObject(name + " destination").transform;
            point.position = to;
            rotateScr.target = point;
        }

        if (animateSpeed && animator != null && !string.IsNullOrEmpty(parameterName))
            animator.SetFloat(parameterName, Random.Range(minSpeed, maxSpeed));
    }

    void OnDestroy()
    {
        if (point != null)
            Destroy(point.gameObject);
    }
}
