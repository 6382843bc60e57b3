/*
 * Drives a car forward in its local space at a random speed and respawns it at its start with a
 * new speed and color once it passes a limit. Each Update first moves the car, then checks the
 * limit along the chosen local axis. The inverse flag flips that check for cars heading toward
 * lower coordinates. When a semaphore is used, the car is eased toward the walk line's x position
 * instead of moving freely.
 */
using UnityEngine;


public class CarScript : MonoBehaviour
{

    public float min_speed;
    public float max_speed;
    public float limit_pos;
    public float speed;

    public enum axis { X,Z};

    private Vector3 _initPos;

    public MeshRenderer renderer;

    public bool with_semaphore = true;

    public TrafficLights semaphore;

    public Transform walkLines;

    RaycastHit hit;
    float s;

    public Color[] welvelor_colors;
    public axis LocalAxis;

    public bool inverse;
    // Start is called before the first frame update
    void Start()
    {

        _initPos = transform.position;
        NewCar();

    }

    // Update is called once per frame
    void Update()
    {

        // The && short-circuits, so semaphore is only read when with_semaphore is true. This check
        // uses world x whatever LocalAxis is set to.
        if (with_semaphore && semaphore.canCross() && transform.position.x <= walkLines.position.x)
        {
            // The Lerp moves the car a fixed fraction of the remaining gap each frame, so it slows
            // as it nears the line. For example, speed 8 at 60 fps gives a factor of 8/4/60 ≈
            // 0.033, about 3% of the gap per frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(walkLines.position.x, transform.position.y, transform.position.z), Time.deltaTime * (speed / 4.0f));
        }
        else
        {
            transform.Translate(0, 0, speed * Time.deltaTime);
        }

        // limit_pos is compared with localPosition, while the respawn writes the world position
        // saved in _initPos.
        if (inverse == false)
        {
            switch (LocalAxis)
            {
                case axis.X:
                    {
                        // For example, with limit_pos 50, the frame where local x passes 50 sends
                        // the car back to its start.
                        if (transform.localPosition.x > limit_pos)
                        {
                            transform.position = _initPos;
                            NewCar();
                        }
                    }
                    break;
                case axis.Z:
                    {
                        if (transform.localPosition.z > limit_pos)
                        {
                            transform.position = _initPos;
                            NewCar();
                        }
                    }
                    break;

            }
        }
        else
        {
            switch (LocalAxis)
            {
                case axis.X:
                    {
                        if (transform.localPosition.x < limit_pos)
                        {
                            transform.position = _initPos;
                            NewCar();
                        }
                    }
                    break;
                case axis.Z:
                    {
                        if (transform.localPosition.z < limit_pos)
                        {
                            transform.position = _initPos;
                            NewCar();
                        }
                    }
                    break;

            }

        }


    }

    private void NewCar()
    {
        // The float Random.Range can return max_speed itself. The int Random.Range below excludes
        // its upper bound, so every index it yields is a valid color.
        speed = Random.Range(min_speed, max_speed);
        s = speed;
        // welvelor_colors must not be empty.
        renderer.material.color = welvelor_colors[Random.Range(0, welvelor_colors.Length)];
    }


}
