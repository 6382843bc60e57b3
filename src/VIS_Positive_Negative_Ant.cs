/*
 * Moves this object along a sequence of transforms, interpolating between consecutive points each
 * physics step while looping a walking clip, and keeps an attached leaf following it through the
 * leaf's UpdatePosition. Set must run first to supply the path, leaf and clips. Stop halts
 * movement and plays the touch clip, and Continue resumes at a scaled speed. Past the last point
 * the object deactivates and destroys the leaf.
 */
using UnityEngine;

public class VIS_Positive_Negative_Ant : MonoBehaviour
{
    private Transform[] path;
    public Animator m_animator;

    public VIS_Positive_Negative_Leaf m_leaf;

    private float speed = 0f;

    private int index = 1;

    private bool touched = false;

    private AudioSource m_audioSource;

    private AudioClip audioWalk;
    private AudioClip audioTouch;
    private void Awake()
    {
        m_audioSource = GetComponent<AudioSource>();
    }

    public void Set(Transform[] _path, VIS_Positive_Negative_Leaf _leaf, AudioClip _audioWalk, AudioClip _audioTouch)
    {
        // Starting at 1 makes the first segment run from path[0] to path[1], so the path needs at
        // least two entries.
        index = 1;
        path = _path;
        transform.position = path[0].position;
        m_leaf = _leaf;
        speed = .6f;
        audioWalk = _audioWalk;
        audioTouch = _audioTouch;
    }

    float t = 0f;
    private void FixedUpdate()
    {
        if (path != null && !touched)
        {
            m_audioSource.clip = audioWalk;
            if (!m_audioSource.isPlaying)
            {
                m_audioSource.Play();
            }
            // t is the fraction of the current segment covered; at speed 0.6 one segment takes
            // about 1.67 seconds.
            t += Time.deltaTime * speed;
            transform.position = Vector3.Lerp(path[index - 1].position, path[index].position, t);
            Vector3 dir = path[(index)].position - transform.position;
            if (dir != Vector3.zero)
            {
                Quaternion lookRotation = Quaternion.LookRotation(dir);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 3.5f * Time.deltaTime);
            }
            if (t > 1f)
            {
                if (index < path.Length - 1)
                {
                    // Any overshoot beyond 1 is dropped rather than carried into the next segment.
                    t = 0f;
                    index++;
                }
                else
                {
                    gameObject.SetActive(false);
                    Destroy(m_leaf.gameObject);
                    m_leaf = null;
                    path = null;
                }
            }
        }
        // This runs even while touched, so the leaf stays attached during a stop.
        if (m_leaf != null)
        {
            m_leaf.UpdatePosition(this);
        }
    }

    public void Stop()
    {
        touched = true;
        m_animator.SetTrigger("stop");
        m_audioSource.clip = audioTouch;
        m_audioSource.Play();
    }

    public void Continue(float speedMultiplier = 1f)
    {
        touched = false;
        m_animator.SetTrigger("walk");
        // The multiplier compounds, so two Continue(2) calls quadruple the movement speed, while
        // the animator speed is simply set to 2.
        speed = speed * speedMultiplier;
        m_animator.speed = speedMultiplier;
    }
}
