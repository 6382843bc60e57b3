/*
 * Tracks how much food has been poured and animates the scale to match. The pouring code calls
 * Fill once per frame. Fill raises filledAmount by 0.1 per second, slides the plate's food toward
 * a fixed filled position, lowers the arm and turns the needle. It also toggles the hint particles
 * and the animator's "active" flag depending on whether the amount is in the target band.
 * ResetFill restores all of this, and Start must have run first to capture the initial positions.
 */
using UnityEngine;

public class Feed_Pet_Scale : MonoBehaviour
{
    public float filledAmount;
    public Transform foodInPlate;
    public ParticleSystem foodParticleHint;
    public float maxFillValue = 0.85f;
    public Transform petDestination;
    public Transform scaleArm;
    public Transform scaleNeedle;
    public Animator m_anim;
    private Vector3 foodInPlateInitialPosition;
    private Vector3 foodInPlateFilled = new Vector3(0, 0.018f, -0.23f);
    private Vector3 scaleArmInitialPosition;
    private Vector3 tempArmPos;
    private float scaleNeedleRotation;

    private void Start()
    {
        foodInPlateInitialPosition = foodInPlate.transform.localPosition;
        scaleArmInitialPosition = scaleArm.localPosition;
        tempArmPos = scaleArmInitialPosition;
    }

    public bool IsInCorrectFill()
    {
        // The band is (max − 0.2, max]. With the default 0.85, that means above 0.65 up to 0.85,
        // which is reached after about 6.5 s of pouring from empty.
        if (filledAmount > maxFillValue - 0.2f && filledAmount <= maxFillValue)
        {
            return true;
        }

        return false;
    }

    public float GetMaxFillValue()
    {
        return maxFillValue;
    }

    public void Fill()
    {
        filledAmount += Time.deltaTime * 0.1f;
        // Lerp clamps at 1, so the food in the plate stops moving at filledAmount 1, while the arm
        // and needle keep going.
        foodInPlate.localPosition = Vector3.Lerp(foodInPlateInitialPosition, foodInPlateFilled ,filledAmount);
        if (IsInCorrectFill())
        {
            m_anim.SetBool("active", false);
            if (!foodParticleHint.isPlaying)
            {
                foodParticleHint.Play();
            }
        }
        else
        {
            m_anim.SetBool("active", true);
            foodParticleHint.Stop();
        }
        // The arm drops 0.05 per second and the needle turns 10° per second with no limit; only
        // ResetFill brings them back.
        tempArmPos.y -= Time.deltaTime * 0.05f;
        scaleArm.localPosition = tempArmPos;

        scaleNeedleRotation+= Time.deltaTime * 10;
        scaleNeedle.localRotation = Quaternion.Euler(0, 0, scaleNeedleRotation);
    }
    public void ResetFill()
    {
        m_anim.SetBool("active", false);
        filledAmount = 0;
        scaleNeedleRotation = 0;
        foodInPlate.localPosition = foodInPlateInitialPosition;
        scaleArm.localPosition = scaleArmInitialPosition;
        tempArmPos = scaleArmInitialPosition;
        scaleNeedle.localRotation = Quaternion.identity;
        foodParticleHint.Stop();
    }
}
