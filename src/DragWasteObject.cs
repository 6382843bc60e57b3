/*
 * Lets the player drag a piece of waste into an underwater basket, and holds data on where waste
 * sits on an animal. A dragged object follows the pointer while its screen depth slides toward the
 * basket's over movementDuration, and its scale grows with its distance to the basket. Releasing
 * it finishes that slide in a coroutine. Once the slide is complete and the object is at or below
 * the basket's height, LateUpdate hands it to physics inside the basket, reports it once through
 * onCollected and later freezes it, while waste flagged as on an animal also rides on the camera,
 * shrinks, and reports collection on release.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Plain data pairing an animal and a waste item with a body-part name and local position, scale
/// and rotation values.
/// </summary>
public class WasteOnAnimal
{

    public WelvelorCharacter.CharacterId animalId;
    public WasteId wasteId;
    public string bodyPartName;

    public Vector3 localPosition;
    public Vector3 localScale;
    public Vector3 localRotation;

    public WasteOnAnimal(WelvelorCharacter.CharacterId animalId, WasteId wasteId, string bodyPartName, Vector3 localPosition, Vector3 localScale, Vector3 localRotation)
    {
        this.animalId = animalId;
        this.wasteId = wasteId;
        this.bodyPartName = bodyPartName;
        this.localPosition = localPosition;
        this.localScale = localScale;
        this.localRotation = localRotation;
    }
};

public class DragWasteObject: MonoBehaviour
{
    // Movement
    public Transform basket;
    public float movementDuration = 0.5f;
    public float dragValueOnDrop = 30;

    Rigidbody _rigidbody;
    Transform t;

    // Scale
    Vector3 originalScale;
    /// <summary>
    /// With maxDistance 50 and multiplier 50 the added scale factor equals the distance, so an item
    /// 2 units from the basket is drawn at 3 times its original scale.
    /// </summary>
    float scaleMultiplier = 50f;
    float maxDistance = 50;

    // Interactions
    Camera cam;
    bool dropped;
    bool canDrag = true;

    public Action<GameObject> onCollected;
    /// <summary>
    /// Makes onCollected fire once, whether it is triggered by releasing animal waste or by landing
    /// in the basket.
    /// </summary>
    bool onCollectedInvoked;

    // audio
    public WasteType wasteType = WasteType.PLASTIC;
    AudioClip pickClip, dropClip;
    AudioClip[] hitClips;
    float delayToPlaySameHitAgain = 10f;
    float lastHitPlayedTime;

    // highlight
    public GameObject highlight;


    [Header("Fixed Scale")]
    public bool isWasteOnAnimal;
    public Vector3 scaleOnBasket;
    float initialDistanceToBasket;
    Vector3 scaleDiffToBasket;
    bool initialized;

    public Action wasteOverBasket;

    AudioSource m_audioSource;

    BoxCollider m_boxCol;
    Vector3 boxColInitSize;

    void Awake()
    {
        t = this.transform;
        _rigidbody = GetComponent<Rigidbody>();
        originalScale = t.localScale;
        cam = Camera.main;

        m_audioSource = gameObject.AddComponent<AudioSource>();
        m_boxCol = GetComponent<BoxCollider>();
    }

    void Start()
    {
        string path = "Sounds/Effects/";
        // Sounds
        pickClip = Resources.Load<AudioClip>(path + "water_pick");
        dropClip = Resources.Load<AudioClip>(path + "water_drop");

        switch(wasteType)
        {
            case WasteType.GLASS:
                hitClips = new AudioClip[3];
                hitClips[0] = Resources.Load<AudioClip>(path + "underwater_glass_1");
                hitClips[1] = Resources.Load<AudioClip>(path + "underwater_glass_2");
                hitClips[2] = Resources.Load<AudioClip>(path + "underwater_glass_3");
                break;
            case WasteType.METAL:
                hitClips = new AudioClip[3];
                hitClips[0] = Resources.Load<AudioClip>(path + "underwater_metal_1");
                hitClips[1] = Resources.Load<AudioClip>(path + "underwater_metal_2");
                hitClips[2] = Resources.Load<AudioClip>(path + "underwater_metal_3");
                break;
            case WasteType.PLASTIC:
                // Plastic gets an empty array, so collisions between plastic items play no hit
                // sound.
                hitClips = new AudioClip[0];
                break;
        }

        // Triples the box collider until release, so mouse presses register over a larger area;
        // OnMouseUp restores the stored size.
        if (m_boxCol!=null) { boxColInitSize = m_boxCol.size; m_boxCol.size *=3; }
        initialized = true;
        Fall();
    }

    float distanceToBasket()
    {
        if (basket == null)
        {
            basket = GameObject.Find("underwater_basket(Clone)").transform;
        }

        return Vector3.Distance(t.position, basket.position);
    }

    float scaleValueByDistance()
    {
        return Mathf.Abs(distanceToBasket() / maxDistance * scaleMultiplier);
    }

    public void RefreshScale()
    {
        if (!isWasteOnAnimal)
        {
            // Normal waste grows by the full distance factor, while waste on an animal uses a
            // tenth of it, so a factor of 2 gives 1.2 times the original scale instead of 3.
            t.localScale = originalScale + originalScale * scaleValueByDistance();
        }
        else
        {
            t.localScale = originalScale + originalScale * (scaleValueByDistance() / 10);
        }
    }

    void OnMouseDown()
    {
        if (!initialized || !canDrag)
        {
            return;
        }

        m_audioSource.PlayOneShot(pickClip);       
        
        isDragging = true;
        _rigidbody.isKinematic = true;

        if(isWasteOnAnimal)
        {
            thingPicked = true;
            // Animal waste is parented to the camera, where LateUpdate pins it in place and
            // shrinks it.
            t.SetParent(cam.transform);
        }

        if (highlight != null)
        {
            highlight.SetActive(false);
        }
    }

    void OnMouseUp()
    {
        if (!initialized || !canDrag || !isDragging)
        {
            return;
        }

        m_audioSource.PlayOneShot(dropClip);

        // Interpolation
        isDragging = false;

        // The completion coroutine starts only if the item has not landed yet, and it reuses the
        // last pointer position that LateUpdate recorded.
        if (!dropped) {
            StartCoroutine(CompleteInterpolation());
            if (m_boxCol != null) { m_boxCol.size = boxColInitSize; }
        }

        if (isWasteOnAnimal && !onCollectedInvoked)
        {
            // onCollected is called without a null check, so it must be assigned before animal
            // waste is released.
            onCollected(this.gameObject);
            onCollectedInvoked = true; // para que non o volva a chamar máis tarde
            if (m_boxCol != null) { m_boxCol.size = boxColInitSize; }
        }
        // FIN Interpolation
    }

    bool isDragging;
    bool thingPicked;
    float interpolator;

    void LateUpdate()
    {
        if (initialized ) 
        {
            if (cam == null) { return; }
            if (t == null) { return; }
            if (_rigidbody == null) { return; }

            if ( basket!=null)
            {
                if (isDragging && !dropped)
                {               
                    // Interpolatiion
                    if (interpolator < 1) { 
                        // interpolator climbs from 0 to 1 in movementDuration seconds; with 0.5 s
                        // at 60 fps it gains about 0.033 per frame.
                        interpolator += Time.deltaTime / movementDuration;
                    }
                    else
                    {
                        if (wasteOverBasket != null) { wasteOverBasket(); }
                    }

                    // Screen-space z is depth in front of the camera, so blending the item's depth
                    // and the basket's depth by interpolator keeps the pointer's x and y while
                    // pulling the item back to the basket's depth.
                    float wasteZ = cam.WorldToScreenPoint(t.position).z;
                    float basketZ = cam.WorldToScreenPoint(basket.position).z;
                    float lerpZ = Mathf.Lerp(wasteZ,basketZ, interpolator);
                    lastInputPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, lerpZ);
                    Vector3 inputInWorldPos = cam.ScreenToWorldPoint(lastInputPos);
                    Debug.Log(lastInputPos);
                
                    t.position = inputInWorldPos;
                    RefreshScale();
                }

                
                // Landing requires a finished slide and a position at or below the basket's y;
                // setting dropped then blocks both dragging and this branch.
                if (interpolator >= 1f && t.position.y <= basket.position.y && !dropped)
                {
                    dropped = true;
                    
                    _rigidbody.isKinematic = false;
                    _rigidbody.drag = dragValueOnDrop;

                    t.SetParent(basket);
                    _rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                    if (!onCollectedInvoked) {
                        onCollected(this.gameObject);
                        onCollectedInvoked = true; // para que non o volva a chamar máis tarde
                    }

                    if (disablingFalling == null)
                    {
                        disablingFalling = DisableFalling();
                        StartCoroutine(disablingFalling);
                    }
                }
            }

            // Objects whose name contains fish_net shrink to 1/3.5 of their original scale and all
            // others to half, over one second; the scaling flag keeps the tween from restarting.
            if (isWasteOnAnimal && thingPicked && !scaling)
            {
                Vector3 newScale = originalScale;

                if (transform.name.Contains("fish_net"))
                {
                    newScale = originalScale / 3.5f;
                }
                else
                {
                    newScale = originalScale / 2;
                }

                LeanTween.scale(gameObject, newScale, 1);

                scaling = true;
            }

            if (isWasteOnAnimal && isDragging && !dropped)
            {
                // This pins the item to its parent's origin, the camera, every frame while it is
                // held.
                t.localPosition = Vector3.zero * 0.1f;
            }
        }
    }

    Vector3 lastInputPos;
    bool scaling;
    IEnumerator disablingFalling;

    /// <summary>
    /// Finishes the slide after release by moving the item from where it was let go toward the last
    /// pointer position, projected at the basket's depth, after which physics and drag take over.
    /// </summary>
    IEnumerator CompleteInterpolation()
    {
        Vector3 lastDroppedPos = t.position;

        if (!isWasteOnAnimal)
        {
            t.SetParent(cam.transform);
        }

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / movementDuration;
            lastInputPos.z = cam.WorldToScreenPoint(basket.position).z;
            Vector3 lastInputPosInWorld = cam.ScreenToWorldPoint(lastInputPos);

            t.position = Vector3.Lerp(lastDroppedPos, lastInputPosInWorld, interpolator);
            
            RefreshScale();
            yield return null;
        }

        _rigidbody.isKinematic = false;
        _rigidbody.drag = dragValueOnDrop;

        if (wasteOverBasket != null) { wasteOverBasket(); }
    }

    public void EnableDrag()
    {
        canDrag = true;
    }

    public void DisableDrag()
    {
        canDrag = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Waste"))
        {
            float pt = Time.deltaTime;

            if(pt - delayToPlaySameHitAgain < lastHitPlayedTime) {
                lastHitPlayedTime = Time.time;

                if (hitClips != null && hitClips.Length > 0)
                {
                    m_audioSource.PlayOneShot(hitClips[UnityEngine.Random.Range(0, hitClips.Length)]);
                }
            }            
        }

        Debug.Log("Collision Enter: " + collision.gameObject.tag);

        // Hitting an obstacle counts as a release, but only while the item is being dragged, since
        // OnMouseUp returns early otherwise.
        if (collision.gameObject.tag == "OBSTACLE")
        {
            OnMouseUp();
        }
    }

    /// <summary>
    /// Three seconds after landing, the item is frozen, parented to the basket and tweened to a
    /// small random local offset. Five seconds later the component disables itself, which stops
    /// LateUpdate.
    /// </summary>
    IEnumerator DisableFalling() {

        yield return new WaitForSeconds(3);

        if (_rigidbody.velocity.y < 0.01f)
        {
            yield return null;
        }

        _rigidbody.isKinematic = true;
        transform.SetParent(basket);
        LeanTween.moveLocal(this.gameObject, new Vector3(-0.1f, 0, UnityEngine.Random.Range(-0.1f, 0.1f)), 0.5f);

        yield return new WaitForSeconds(5.1f);
        _rigidbody.isKinematic = true;
        this.enabled = false;
    }

    public void SetScaleMultiplier(float sm) {
        scaleMultiplier = sm;
    }

    /// <summary>
    /// Lets physics move the item for ten seconds, after which StopFall makes it kinematic again;
    /// each call schedules its own StopFall.
    /// </summary>
    public void Fall()
    {
        _rigidbody.isKinematic = false;
        Invoke("StopFall", 10);
    }
    
    void StopFall()
    {
        _rigidbody.isKinematic = true;
    }
}
