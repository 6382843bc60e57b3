/*
 * Drives a claw-style robotic arm: a slider moves it sideways, a button sends it down to grab a
 * toy, and coroutines then carry the arm up and either drop the toy on its emotion side or throw
 * it out. Update and the coroutines share state through flags such as moveArm, moveToGetToy,
 * closeFingers and movingToy. SetRobotMovement keeps one movement coroutine in charge of
 * roboticArm.position at a time. The action button is disabled for the whole automatic run and is
 * enabled again where a run ends. Motor audio is started by PlayRobotMotorSound and faded out by
 * PlayMotorSound once the playing flag is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoboticArmController : MonoBehaviour, IPointerUpHandler
{
    public Challenge_INTRA_VIS_Emotion_Machine_1 game;
    
    [Header("UI Controls")]
    public Slider slider;
    public Button actionButton;
    
    [Header("Robot")]
    public Transform roboticArm;
    
    [Header("Movement")]
    public float horizontalSpeed = -2.0f;
    public float verticalSpeed = 1.0f;
    
    /// <summary>
    /// Vertical and forward stop points in world units: MoveRobotToGetToy descends to bottomLimit,
    /// MoveRobotToTop rises to topLimit, and MoveRobotToFront advances in z to frontLimit.
    /// </summary>
    private float bottomLimit = -0.4f;
    private float topLimit = 7.0f;
    private float frontLimit = 7.0f;

    public BoxCollider collisionDetectorCollider;
    public BoxCollider[] fingersColliders;
    public ActionOnTrigger actionOnTrigger;
    public Transform fingersCenter;
    
    [Header("Fingers")]
    public Rigidbody[] fingers;
    public float fingerForce;
    private float currentFingerForce;

    [Header("Dropping Area")] 
    public Transform world;
    public Transform positiveDroppingTopPosition;
    public Transform negativeDroppingTopPosition;
    public Transform positiveDroppingSpace;
    public Transform negativeDroppingSpace;
    public EmotionType emotionType;
    
    [Header("View Targets")]
    public Transform robotFingersCenter;
    
    private Rigidbody roboticArmRigidbody;
    private float direction;
    /// <summary>
    /// Filled in Start with the world x of the viewport's left edge at the arm's depth; Update
    /// compares the arm's absolute x against it.
    /// </summary>
    private float absHorizontalMovementLimits;
    private float backLimit;
    private bool moveArm;
    private bool moveToGetToy;
    private bool closeFingers;
    private bool toyGrabbed;
    private bool movingToy;
    private List<GameObject> collidedToys = new List<GameObject>();

    public Action<GameObject> correctSelection;
    public Action<GameObject> wrongSelection;
    public AudioSource audioSrc;
    public AudioClip motorClip1;
    public AudioClip motorClip2;
    public AudioClip motorClip3;
    private GameObject grabbedToy;
    /// <summary>
    /// Handles to running coroutines so they can be stopped before a new one starts; grabbingToy
    /// being null means no grab is in progress.
    /// </summary>
    IEnumerator returningSliderToInit, grabbingToy, robotMovement;
    private bool toyThrownOut;
    private bool fingersCollidersActive;
    private bool fingersKinematic;
    private bool playingRobotMotorSound;
    private IEnumerator motorSound;

    /// <summary>
    /// Waits one second before reading game.world, and the slider and button listeners are only
    /// attached after that, so input in that first second has no effect.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);
        world = game.world;
        positiveDroppingTopPosition = world.Find2("LEFT TOP POSITION");
        negativeDroppingTopPosition = world.Find2("RIGHT TOP POSITION");
        positiveDroppingSpace = world.Find2("Positive Emotions Space");
        negativeDroppingSpace = world.Find2("Negative Emotions Space");
        roboticArm = world.Find2("ROBOT");
        collisionDetectorCollider = world.Find2("CollisionDetector").GetComponent<BoxCollider>();
        fingersColliders = new []
        {
            world.Find2("Finger 1 Helper Collider 1").GetComponent<BoxCollider>(), 
            world.Find2("Finger 1 Helper Collider 2").GetComponent<BoxCollider>(), 
            world.Find2("Finger 1 Helper Collider 3").GetComponent<BoxCollider>(), 
            world.Find2("Finger 2 Helper Collider 1").GetComponent<BoxCollider>(), 
            world.Find2("Finger 2 Helper Collider 2").GetComponent<BoxCollider>(), 
            world.Find2("Finger 2 Helper Collider 3").GetComponent<BoxCollider>(), 
            world.Find2("Finger 3 Helper Collider 1").GetComponent<BoxCollider>(), 
            world.Find2("Finger 3 Helper Collider 2").GetComponent<BoxCollider>(), 
            world.Find2("Finger 3 Helper Collider 3").GetComponent<BoxCollider>()
        };
        actionOnTrigger = world.Find2("CollisionDetector").GetComponent<ActionOnTrigger>();
        fingersCenter = world.Find2("Fingers Center");
        fingers = new []
        {
            world.Find2("hand_finger_1").GetComponent<Rigidbody>(), 
            world.Find2("hand_finger_2").GetComponent<Rigidbody>(), 
            world.Find2("hand_finger_3").GetComponent<Rigidbody>()
        };
        
        slider.onValueChanged.AddListener(delegate { SliderChanged(); });
        actionButton.onClick.AddListener(delegate { GetToyButtonPressed(); });
        actionOnTrigger.actionOnTriggerEnter = delegate(GameObject collidedObject)
        {
            CollisionDetected(collidedObject);
        };
        
        // Until the first slider move or button press, the finger helper colliders stay off and
        // the fingers stay non-kinematic.
        ActivateFingersColliders(false);
        SetFingersKinematics(false);
        
        // The depth passed is the camera z minus the arm z, so the edge is measured in the plane
        // where the arm moves.
        absHorizontalMovementLimits = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 
            0.0f, Camera.main.transform.position.z - roboticArm.position.z)).x;
        motorClip1 = game.vfs.Get<AudioClip>("electric_motor_1");
        motorClip2 = game.vfs.Get<AudioClip>("electric_motor_2");
        motorClip3 = game.vfs.Get<AudioClip>("electric_motor_3");
    }

    private void SliderChanged()
    {
        // The button is disabled during an automatic run, so the slider cannot move the arm then.
        if(!actionButton.enabled) return;

        moveArm = true;
        // A value of exactly 0, which ReturnSliderToCenter ends on, gives direction -1.
        if (slider.value > 0) direction = 1.0f;
        else direction = -1.0f;
        
        if(!fingersKinematic) SetFingersKinematics(true);
        if(!fingersCollidersActive) ActivateFingersColliders(true);
    }

    private void GetToyButtonPressed()
    {
        // Resets all movement flags and the collision list so a new descent starts clean, whatever
        // the previous run left behind.
        moveToGetToy = true;
        moveArm = false;
        movingToy = false;
        closeFingers = false;
        
        actionButton.enabled = false;
        actionOnTrigger.Reset();
        // The detector is re-enabled here because MoveRobotToTop disables it while rising.
        collisionDetectorCollider.enabled = true;
        
        collidedToys.Clear();
        grabbedToy = null;

        ActivateFingersColliders(true);
        if(!fingersKinematic) SetFingersKinematics(true);
        SetRobotMovement(MoveRobotToGetToy());
    }

    private void SetRobotMovement(IEnumerator coroutine)
    {
        // Stopping the previous coroutine keeps two movement loops from writing the arm position
        // at once; when called from inside a movement coroutine it ends that coroutine as the new
        // one starts.
        if (robotMovement != null) StopCoroutine(robotMovement);
        robotMovement = coroutine;
        StartCoroutine(robotMovement);
    }

    private void Update()
    {
        if (moveArm)
        {
            var newPosition = roboticArm.position;
            newPosition.x += (Time.deltaTime * horizontalSpeed) * direction;
            // A step that would pass the limit is skipped rather than clamped, so the arm halts
            // just short of the edge.
            if (Mathf.Abs(newPosition.x) <= absHorizontalMovementLimits) roboticArm.position = newPosition;
            // The flag keeps the looping motor clip from restarting on every frame of movement.
            if (!playingRobotMotorSound) PlayRobotMotorSound(1);
        }

        if (closeFingers)
        {
            foreach (var finger in fingers)
            {
                // The fingers finish each frame non-kinematic, since kinematic rigidbodies ignore
                // the torque added below.
                finger.isKinematic = true;
                finger.isKinematic = false;
                
                // Unity reports euler angles in 0-360, so a value above 180 means the finger
                // turned back past zero; for example 350 is snapped to 0 instead of receiving
                // torque.
                if (finger.transform.localEulerAngles.z >= 0.0f && finger.transform.localEulerAngles.z <= 180.0f)
                    finger.AddRelativeTorque(new Vector3(0.0f, 0.0f, 1.0f) * currentFingerForce * Time.deltaTime, ForceMode.Acceleration);
                else 
                    finger.transform.localEulerAngles =
                        new Vector3(finger.transform.localEulerAngles.x, finger.transform.localEulerAngles.y, 0.0f);

                // Only the last collided toy keeps gravity: with three toys, indices 0 and 1 float
                // and index 2 falls. This repeats for each finger with the same result.
                for (int i = 0; i < collidedToys.Count; i++)
                    collidedToys[i].GetComponent<Rigidbody>().useGravity = i == collidedToys.Count - 1;
            }
        }
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (returningSliderToInit != null)
            StopCoroutine(returningSliderToInit);
        // Releasing the pointer restarts the slider's return to center, replacing any return
        // already in progress.
        returningSliderToInit = ReturnSliderToCenter();
        StartCoroutine(returningSliderToInit);
    }

    IEnumerator ReturnSliderToCenter()
    {
        // At 60 fps each frame adds about 0.33 to the interpolator, so the slider reaches 0 in
        // about three frames.
        const float duration = 0.05f;
        float interpolator = 0.0f;
        float lastValue = slider.value;
        
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;
            slider.value = Mathf.Lerp(lastValue, 0.0f, interpolator);
            // Assigning slider.value fires SliderChanged, which sets moveArm back to true, so it
            // is cleared again after each assignment.
            moveArm = false;
            yield return null;
        }
        StopRobotMotorSound();
    }

    private void CollisionDetected(GameObject collidedObject)
    {
        Debug.Log("Collision with: " + collidedObject.name);
        
        // Only objects tagged DynamicObject count as toys; any such touch sets toyGrabbed.
        if (collidedObject.tag == Tags.DynamicObject.ToString())
        {
            toyGrabbed = true;
            // A toy touched again is not re-added; instead it swaps the last and first entries,
            // which changes which toy GrabToy takes as the grabbed one.
            if (!collidedToys.Contains(collidedObject))
            {
                collidedToys.Add(collidedObject);
                Debug.Log("Collided with a Dynamic Object: " + collidedObject.name);

                // Only the first new toy starts a grab; while a grab runs or a toy is being
                // carried, further toys are only added to the list.
                if (grabbingToy == null && !movingToy)
                {
                    StopRobotMotorSound();
                    grabbingToy = GrabToy();
                    StartCoroutine(grabbingToy);
                }
            }
            else
            {
                var lastValue = collidedToys[collidedToys.Count - 1];
                collidedToys[collidedToys.Count - 1] = collidedToys[0];
                collidedToys[0] = lastValue;
            }
        }
    }

    private IEnumerator GrabToy()
    {
        moveArm = false;
        moveToGetToy = false;
        movingToy = true;
        closeFingers = true;
        // Full finger force closes the hand for two seconds, then it is halved to hold the toy.
        currentFingerForce = fingerForce;
        PlayRobotMotorSound(2, false);
        
        yield return new WaitForSeconds(2.0f);
        
        currentFingerForce /= 2;
        // The last entry in collidedToys is the one that is carried.
        grabbedToy = collidedToys[collidedToys.Count - 1];
        var toyKinematic = grabbedToy.GetComponent<Rigidbody>();
        toyKinematic.isKinematic = true;
        var originalMassOfToy = toyKinematic.mass;
        // The mass is raised while the toy is pulled into the hand and restored once the fingers
        // are frozen.
        toyKinematic.mass = 20000.0f;

        float interpolator = 0.0f;
        const float duration = 0.25f;
        var toyTransform = grabbedToy.transform;
        var currentToyPosition = toyTransform.position;
        // Parenting to fingersCenter makes the toy follow the arm; its position is then lerped to
        // the center over 0.25 s.
        toyTransform.SetParent(fingersCenter);
        
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;
            toyTransform.position = Vector3.Lerp(currentToyPosition, fingersCenter.position, interpolator);
            yield return null;
        }
        StopRobotMotorSound();
        
        yield return new WaitForSeconds(.5f);
        
        closeFingers = false;
        
        // Kinematic fingers stay in their closed pose while the arm moves.
        foreach (var finger in fingers)
        {
            finger.isKinematic = true;
        }
        
        toyKinematic.mass = originalMassOfToy;

        if (toyGrabbed)
        {
            SetRobotMovement(MoveRobotToTop());
        }

        // Cleared last so the next new collision can start another grab.
        grabbingToy = null;
    }

    private IEnumerator MoveRobotToGetToy()
    {
        Debug.Log("Moving Robot to GET TOY");
        
        var newPos = roboticArm.position;
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        SetEmotionsView(robotFingersCenter);
        
        // Descends until the next step would pass bottomLimit; if no toy started a grab by then,
        // the arm goes back up with grabbedToy null.
        while (moveToGetToy)
        {
            newPos.y -= (Time.deltaTime * verticalSpeed);
            if (newPos.y >= bottomLimit)
            {
                roboticArm.position = newPos;
            }
            else
            {
                grabbedToy = null;
                moveToGetToy = false;
                StopRobotMotorSound();
                SetRobotMovement(MoveRobotToTop());
            }
            yield return null;
        }
    }

    private IEnumerator MoveRobotToTop()
    {
        Debug.Log("Moving Robot to TOP");
        // Plays the clip whose name is the toy's expression in lowercase.
        if (grabbedToy != null)
        {
            EmotionShape3D toyEmotion = grabbedToy.GetComponent<EmotionShape3D>();
            AudioClip clip = game.vfs.Get<AudioClip>(toyEmotion.expression.ToString().ToLower());
            game.aEnv.PlayOneShot(clip);
        }
        
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        // The detector is off while rising so toys touched on the way up are not collected.
        collisionDetectorCollider.enabled = false;
        var newPos = roboticArm.position;
        var topReached = false;
        
        while (!topReached)
        {
            newPos.y += (Time.deltaTime * verticalSpeed);
            if (newPos.y <= topLimit)
            {
                roboticArm.position = newPos;
            }
            else
            {
                topReached = true;
                StopRobotMotorSound();
                
                if (grabbedToy != null)
                {
                    // A toy matching this controller's emotionType goes to the front; otherwise
                    // wrongSelection fires, the toy is thrown out and the button is enabled at
                    // once.
                    if (grabbedToy.GetComponent<EmotionShape3D>().emotionType.Equals(this.emotionType))
                        SetRobotMovement(MoveRobotToFront());
                    else
                    {
                        wrongSelection?.Invoke(grabbedToy);
                        StartCoroutine(ThrowOutToy());
                        actionButton.enabled = true;
                    }
                }
                else
                    actionButton.enabled = true;
            }
            yield return null;
        }
    }

    private IEnumerator MoveRobotToFront()
    {
        Debug.Log("Moving Robot to FRONT");
        
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        var newPos = roboticArm.position;
        bool frontReached = false;
        
        while (!frontReached)
        {
            // Forward motion along z reuses verticalSpeed.
            newPos.z += (Time.deltaTime * verticalSpeed);
            if (newPos.z <= frontLimit)
            {
                roboticArm.position = newPos;
            }
            else
            {
                frontReached = true;
                StopRobotMotorSound();
            }
            yield return null;
        }
        
        Debug.Log("Moving Robot to EMOTION POSITION");
        
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        float emotionPositionReached = 0.0f;
        const float duration = 0.25f;
        // The drop point depends on this controller's emotionType, not on the toy.
        var droppingPosition = emotionType.Equals(EmotionType.POSITIVE) ? positiveDroppingTopPosition.position : negativeDroppingTopPosition.position;
        
        while (emotionPositionReached < 1.0f)
        {
            // Vector2.Distance uses only x and y. The arm moves at constant speed until within 1
            // unit, then lerps; once the interpolator rises above 0 the lerp branch is always
            // taken, and it lands exactly on the target x after 0.25 s.
            if (Vector2.Distance(newPos, droppingPosition) > 1f && emotionPositionReached.Equals(0.0f))
            {
                newPos.x += droppingPosition.x - newPos.x > 0.0f ? Time.deltaTime * verticalSpeed : -Time.deltaTime * verticalSpeed;
                Debug.Log("DISTANCE IS GREATER");
            }
            else
            {
                Debug.Log("INTERPOLATING REMAINING DISTANCE");
                emotionPositionReached += Time.deltaTime / duration;
                newPos.x = Mathf.Lerp(newPos.x, droppingPosition.x, emotionPositionReached);
            }
            
            roboticArm.position = newPos;
            yield return null;
        }
        
        StopRobotMotorSound();
        correctSelection?.Invoke(grabbedToy);
        
        StartCoroutine(ThrowOutToy());
        // Waits for ThrowOutToy to finish, then reparents the toy to the dropping space,
        // overriding the world parent ThrowOutToy set.
        yield return new WaitUntil(() => toyThrownOut);
        grabbedToy.transform.SetParent(emotionType.Equals(EmotionType.POSITIVE) ? positiveDroppingSpace : negativeDroppingSpace);
        yield return new WaitForSeconds(2.0f);
        
        SetRobotMovement(MoveRobotToBack());
    }

    private IEnumerator ThrowOutToy()
    {
        Debug.Log("OPENING ROBOT FINGERS");
        
        // Reset first so WaitUntil in MoveRobotToFront waits for this run rather than a previous
        // one.
        toyThrownOut = false;
        grabbedToy.GetComponent<Rigidbody>().isKinematic = false;
        grabbedToy.GetComponent<Rigidbody>().useGravity = true;

        float interpolator = 0.0f;
        const float duration = 0.125f;
        // Starting angles are captured once so each finger lerps from its closed pose to z = 45
        // over 0.125 s while keeping its own x and y.
        var fingersRotation = fingers.Select(finger => finger.transform.localEulerAngles).ToArray();
        PlayRobotMotorSound(3, false);
        // The finger helper colliders are turned off before opening so they do not push the
        // falling toy.
        ActivateFingersColliders(false);
        
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;
            var index = 0;
            foreach (var finger in fingers)
            {
                var fingerTransform = finger.transform;
                var rotateTo = fingerTransform.localEulerAngles;
                rotateTo.z = 45.0f;
                fingerTransform.localEulerAngles = Vector3.Lerp(fingersRotation[index++], rotateTo, interpolator);
            }
            yield return null;
        }

        if (grabbedToy != null)
            grabbedToy.transform.SetParent(world);
        
        // The toys' eyes go back to the camera; MoveRobotToGetToy pointed them at the fingers.
        SetEmotionsView(Camera.main.transform);
        toyThrownOut = true;
    }

    private IEnumerator MoveRobotToBack()
    {
        Debug.Log("Moving Robot to MIDDLE");
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        var newPos = roboticArm.position;
        bool middleReached = false;
        float interpolator = 0;

        // If x is already exactly 0 the centering is skipped. Otherwise the arm moves at constant
        // speed until |x| < 0.5, then lerps; the loop ends only when x is exactly 0, which the
        // lerp reaches once its interpolator reaches 1, about 0.25 s.
        if (newPos.x != 0.0)
        {
            while (!middleReached)
            {
                if (Mathf.Abs(newPos.x) < 0.5f)
                {
                    interpolator += Time.deltaTime / 0.25f;
                    newPos.x = Mathf.Lerp(newPos.x, 0, interpolator);
                }
                else
                {
                    newPos.x += newPos.x > 0.0f ? -Time.deltaTime * verticalSpeed : Time.deltaTime * verticalSpeed;
                }

                if (newPos.x != 0.0f)
                {
                    roboticArm.position = newPos;
                }
                else
                {
                    middleReached = true;
                    StopRobotMotorSound();
                }
                yield return null;
            }
        }
        
        Debug.Log("Moving Robot to BACK");
        yield return new WaitForSeconds(0.125f);
        PlayRobotMotorSound(1);
        bool backReached = false;
        
        while (!backReached)
        {
            // Moves back along z until the next step would go below 0, then the button is enabled
            // for the next run.
            newPos.z -= (Time.deltaTime * verticalSpeed);
            if (newPos.z >= 0.0f)
            {
                roboticArm.position = newPos;
            }
            else
            {
                backReached = true;
                StopRobotMotorSound();
            }
            yield return null;
        }

        actionButton.enabled = true;
    }

    public void ActivateFingersColliders(bool status)
    {
        foreach (var collider in fingersColliders)
            collider.enabled = status;
        // The cached state lets SliderChanged and GetToyButtonPressed skip redundant updates.
        fingersCollidersActive = status;
    }
    
    public void SetFingersKinematics(bool status)
    {
        foreach (var finger in fingers)
            finger.isKinematic = status;
        fingersKinematic = status;
    }

    /// <summary>
    /// Clip 3 gets a fixed delay equal to its length so its fade starts after it plays once; clips
    /// 1 and 2 fade only after StopRobotMotorSound clears the flag.
    /// </summary>
    private void PlayRobotMotorSound(int motorClip, bool loop = true)
    {
        Debug.Log("Playing Robot Sound");
        var fixedDelay = false;
        float delay = 0.0f;
        switch (motorClip)
        {
            case 1:
                audioSrc.clip = motorClip1;
                break;
            case 2:
                audioSrc.clip = motorClip2;
                break;
            case 3:
                audioSrc.clip = motorClip3;
                fixedDelay = true;
                delay = motorClip3.length;
                break;
        }

        audioSrc.volume = 0.125f;
        audioSrc.Play();
        audioSrc.loop = loop;
        playingRobotMotorSound = true;
        // The previous fade coroutine is stopped so it cannot lower the volume of, or stop, the
        // clip just started.
        if(motorSound != null) StopCoroutine(motorSound);
        motorSound = PlayMotorSound(fixedDelay, delay);
        StartCoroutine(motorSound);
    }

    private void StopRobotMotorSound()
    {
        Debug.Log("Stopping Robot Sound");
        // Only clears the flag; the fade and Stop happen in PlayMotorSound.
        playingRobotMotorSound = false;
    }

    private IEnumerator PlayMotorSound(bool delayFixed, float delay = 0.0f)
    {
        if (delayFixed)
        {
            yield return new WaitForSeconds(delay);
            playingRobotMotorSound = false;
        }
        yield return new WaitWhile(() => playingRobotMotorSound);
        while (audioSrc.volume > 0.0f)
        {
            // Volume falls by 8 per second, so from 0.125 at 60 fps (about 0.133 per frame) it
            // reaches zero in one frame.
            audioSrc.volume -= Time.deltaTime / .125f;
            yield return null;
        }
        audioSrc.Stop();
    }

    private void SetEmotionsView(Transform target)
    {
        // Retargets the eye-look component on every DynamicObject-tagged object that has one in
        // its children; objects without one are skipped.
        const Tags dynamicObject = Tags.DynamicObject;
        var physicalToys = GameObject.FindGameObjectsWithTag(dynamicObject.ToString());
        foreach (var toy in physicalToys)
        {
            var eyeLook = toy.GetComponentInChildren<EyeLookSimple>();
            if (eyeLook != null)
                eyeLook.target = target;
        }
    }
}
