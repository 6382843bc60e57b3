/*
 * Moves a CharacterController-driven camera with a joystick, with walk sounds routed through the
 * home-adoption challenge, and animates look and zoom moves. Look records the start rotation and
 * target, ZoomIn records the start position and moves toward that target, and ZoomOut returns to
 * both, so the calls must follow that order.
 */
using UnityEngine;

public class VIS_NAT_Home_Adopt_Camera : MonoBehaviour
{
    public Joystick joystick;

    private float moveSpeed = 4f, rotateSpeed = 70;
    private float yRotation;

    public bool canWalk;

    private CharacterController charControl;
    private Vector3 targetPosition;
    private Quaternion startRotation;
    private Vector3 startPosition;

    private void Awake()
    {
        charControl = GetComponent<CharacterController>();
    }

    public void SetRotation()
    {
        yRotation = transform.rotation.eulerAngles.y;
    }

    private void Update()
    {
        // Falling below -0.1 on y puts the camera back at a height of 3.
        if (transform.position.y < -0.1f)
        {
            Vector3 temp = transform.position;
            temp.y = 3;
            transform.position = temp;
        }

        if (canWalk)
        {
            // Walk sound starts whenever the joystick's X and Y do not sum to zero and stops
            // otherwise.
            if (joystick.Y + joystick.X != 0)
                Challenge_VIS_NAT_Home_Adopt_1.instance.PlayWalkSound();
            else
                Challenge_VIS_NAT_Home_Adopt_1.instance.StopWalkSound();

            //  MOVE WITH JOYSTIC
            charControl.SimpleMove(transform.forward * joystick.Y * moveSpeed);

            //  ROTATE WITH JOYSTIC
            float absX = joystick.X;
            // Rotation uses a 0.25 dead zone on |X|, while forward movement has none.
            absX = absX < 0 ? absX * -1 : absX;
            if (absX > 0.25f)
                yRotation += joystick.X * rotateSpeed * Time.deltaTime;

            transform.rotation = Quaternion.Euler(0, yRotation, 0);
        }
    }

    //  ANIMATE CAMERA LOOK BEHAVIOUR
    public void Look(Transform target)
    {
        targetPosition = target.position;
        startRotation = transform.rotation;

        // Uses LookAt to get the final rotation, then restores the start so the tween runs over 1
        // s from it.
        transform.LookAt(target);
        Quaternion finalRotation = transform.rotation;
        transform.rotation = startRotation;

        LeanTween.rotate(gameObject, finalRotation.eulerAngles, 1f).setEaseInOutSine();
    }

    //  ANIMATE CAMERA MOVEMENT ZOOM IN
    public void ZoomIn()
    {
        startPosition = transform.position;
        // Moves 60% of the way toward the point saved by Look.
        targetPosition = Vector3.Lerp(startPosition, targetPosition, 0.6f);
        LeanTween.move(gameObject, targetPosition, 1.5f).setEaseInOutSine();
    }

    //  ANIMATE CAMERA MOVEMENT ZOOM OUT
    public void ZoomOut()
    {
        // Restores the position saved by ZoomIn and the rotation saved by Look.
        LeanTween.move(gameObject, startPosition, 1f).setEaseInOutSine();
        LeanTween.rotate(gameObject, startRotation.eulerAngles, .9f).setEaseInOutSine();
    }
}
