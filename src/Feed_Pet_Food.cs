/*
 * Lets the player drag a food container over the scale to pour, but only while the pet is
 * following something; otherwise the container snaps back to its start. While the container is
 * inside the pour zone, it tilts, plays particles and the pour sound, and calls the scale's Fill
 * each frame. The first time the scale reports the correct band, the pet shows a happy effect and
 * foodCompleted is set. After 2 more seconds, OnTouchCorrect(1) is reported if the fill is still
 * correct. Overfilling past the maximum reports an incorrect touch, resets the scale and makes the
 * pet sad.
 */
using UnityEngine;

public class Feed_Pet_Food : MonoBehaviour
{
    public ParticleSystem particlesFood;
    public Transform petDestination;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Rigidbody m_rigidbody;
    private bool dragging;
    private Vector3 initialPosition;
    private bool foodCompleted;
    /// <summary>
    /// Seconds since foodCompleted was set. It is reset when the container is grabbed and when the
    /// scale overflows.
    /// </summary>
    private float counterBeforeComplete;
    /// <summary>
    /// Tilt interpolation parameter. It grows by 2 per second, and Lerp clamps it, so the container
    /// reaches its full 45° tilt after 0.5 s in the zone.
    /// </summary>
    private float t;

    private void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        initialPosition = transform.position;
    }
    void Update()
    {
        if (foodCompleted)
        {
            // The sound is stopped every frame while completed. During the first 2 s, the zone
            // code below still runs and can restart it.
            Challenge_VIS_NAT_Feed_Pet_1.instance.StopPourFood();
            counterBeforeComplete += Time.deltaTime;
            if (counterBeforeComplete > 2)
            {
                if (Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.IsInCorrectFill())
                {
                    Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchCorrect(1);
                }
                return;
            }
        }
        // The pour zone is x strictly between 0 and 0.15, with y above 0.1.
        if (transform.position.x < 0.15f && transform.position.x > 0f && transform.position.y > 0.1f)
        {
            t += Time.deltaTime * 2;
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, 45), t);
            if (!particlesFood.isPlaying)
            {
                particlesFood.Play();
            }
            Challenge_VIS_NAT_Feed_Pet_1.instance.PlayPourFood();
            Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.Fill();
            if (Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.IsInCorrectFill() && !foodCompleted)
            {
                foodCompleted = true;
                Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true, true);
            }
            else if (Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.filledAmount > Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.GetMaxFillValue())
            {
                foodCompleted = false;
                counterBeforeComplete = 0;
                Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchIncorrect(1);
                Challenge_VIS_NAT_Feed_Pet_1.instance.m_feedPetWorld.scale.ResetFill();
                Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.PlayEffect(PetRealistic.PetEffect.Sad, true, true);
                return;
            }
        }
        else
        {
            t = 0;
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            particlesFood.Stop();
            Challenge_VIS_NAT_Feed_Pet_1.instance.StopPourFood();
        }

        // When the pet is following nothing, the container is reset to its start every frame,
        // which overrides any drag.
        if(Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject == null)
        {
            transform.position = initialPosition;
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    private void OnMouseDown()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        // Pressing before the pet follows anything counts as incorrect touch 0.
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject == null)
        {
            Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchIncorrect(0);
            return;
        }
        // Grabbing again restarts the 2 s completion countdown.
        counterBeforeComplete = 0;
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(                   Input.mousePosition.x,
                                                           Input.mousePosition.y,                        screenPoint.z));
    }
    private void OnMouseDrag()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        if (Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject == null)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(
                                                   Input.mousePosition.x,
                                                   Input.mousePosition.y,
                                                screenPoint.z);
        var newPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // Setting z to 0 keeps the container on the plane the pour-zone check assumes.
        newPosition.z = 0;
        // dragging reflects only the latest drag frame, so it is false if the last target was at
        // or below y = 0.
        if (newPosition.y > 0)
        {
            dragging = true;
            transform.position = newPosition;
        }
        else
        {
            dragging = false;
        }
    }
    private void OnMouseUp()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        if (Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject == null)
        {
            return;
        }

        // After a valid drag the container returns to its start. If the last drag target was
        // rejected, it stays at its last valid position.
        if (dragging)
        {
            transform.position = initialPosition;
            dragging = false;
        }
    }
}
