using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One flag of UIContainerFlagsLanguage, in its primary or secondary row. Touching it selects its
/// language in that row (the other flags of the row go back to normal), plays the language's
/// name, and for a primary flag hides the same language in the secondary row.
/// </summary>
public class UIFlagLanguageSelector : MonoBehaviour, IPointerClickHandler
{
    public DataController.LANGUAGE optionLang;
    public UIContainerFlagsLanguage container;
    public GameObject selectedMark;
    public float selectedScale = 1.1f;

    void Awake()
    {
        if (container == null)
        {
            container = GetComponentInParent<UIContainerFlagsLanguage>();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        bool primary = container.primaryOptions.Contains(this);

        if (primary)
            container.ResetPrimaryOptions();
        else
            container.ResetSecondaryOptions();

        SetSelectedState();
        container.PlaySoundNameLanguage(optionLang.ToString());

        if (primary)
        {
            container.HideSecondaryOptionByPrimary();
        }
    }

    /// <summary>
    /// Shows the flag as chosen and stores its language as the row's selection.
    /// </summary>
    public void SetSelectedState()
    {
        if (container == null)
        {
            container = GetComponentInParent<UIContainerFlagsLanguage>();
        }

        if (container.primaryOptions.Contains(this))
            container.primarySelected = optionLang;
        else if (container.secondaryOptions.Contains(this))
            container.secondarySelected = optionLang;

        if (selectedMark != null)
            selectedMark.SetActive(true);
        transform.localScale = Vector3.one * selectedScale;
    }

    public void SetNormalState()
    {
        if (selectedMark != null)
            selectedMark.SetActive(false);
        transform.localScale = Vector3.one;
    }
}
