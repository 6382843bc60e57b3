/*
 * Animates a battery bar that fills to a level and then reports to the challenge singleton. SetBar
 * starts a three-second fill while wobbling the parent object, and onComplete stops the sound and
 * the wobble and hands the stored plant to OnBatteryAnimationComplete. Shake drains the bar and
 * rocks the parent.
 */
using UnityEngine;

public class BatterySourceEnergy : MonoBehaviour
{
    public GameObject bar;

    public AudioSource m_audioSource;

    public EnergyPlant m_energyPlant;

    void Awake()
    {
        m_audioSource = GetComponent<AudioSource>();

        bar.transform.localScale = new Vector3(1, 0, 1);
    }

    public void SetBar(EnergyPlant e, float current)
    {
        m_energyPlant = e;

        // Maps current onto a 0–1 Y scale, so 5 gives a full bar; for example current 3 gives (300
        // / 5) * 0.01 = 0.6.
        float height = (current * 100 / 5) * 0.01f;

        bar.transform.localScale = new Vector3(1, 0, 1);

        // A zero or negative level skips sound and tweens but still calls onComplete, so the
        // challenge is notified either way.
        if (height <= 0)
        {
            onComplete();
            return;
        }

        m_audioSource.Play();

        LeanTween.scaleY(bar, height, 3).setEaseInOutSine().setOnComplete(onComplete);

        LeanTween.rotateZ(transform.parent.gameObject, 2, 0.1f).setLoopClamp();
    }

    public void onComplete()
    {
        m_audioSource.Stop();

        // Cancelling every tween on the parent ends the looping wobble started in SetBar.
        LeanTween.cancel(transform.parent.gameObject);

        transform.parent.localRotation = Quaternion.Euler(0, 0, 0);

        Challenge_NAT_VIS_Sources_Energy_p2_1.instance.OnBatteryAnimationComplete(m_energyPlant);
    }

    public void Reset()
    {
        bar.transform.localScale = new Vector3(1, 0, 1);
    }

    public void Shake()
    {
        LeanTween.scaleY(bar, 0, 1).setEaseInOutSine();

        transform.parent.localRotation = Quaternion.Euler(0, 0, -6);

        LeanTween.rotateZ(transform.parent.gameObject, 6, 0.2f).setLoopCount(5).setOnComplete(onCompleteShake);
    }

    public void onCompleteShake()
    {
        transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
