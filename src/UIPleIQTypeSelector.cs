using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Product-type button of the onboarding "where is my serial code" window. Touching it selects
/// its type (the other buttons go back to normal), stores it in OnboardingLoginSignUp.pleiqType
/// and shows where that product carries its code.
/// </summary>
public class UIPleIQTypeSelector : MonoBehaviour, IPointerClickHandler
{
    public WELVELOR_TYPE type;
    public OnboardingLoginSignUp onboarding;
    public GameObject selectedMark;

    void Awake()
    {
        if (onboarding == null)
        {
            onboarding = GetComponentInParent<OnboardingLoginSignUp>();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onboarding.ResetPleIQSelectors();
        SetSelected();
        OnboardingLoginSignUp.pleiqType = type;
        onboarding.SetInfoWindowsLocationSerial();
    }

    public void SetSelected()
    {
        if (selectedMark != null)
            selectedMark.SetActive(true);
    }

    public void SetUnSelected()
    {
        if (selectedMark != null)
            selectedMark.SetActive(false);
    }
}
