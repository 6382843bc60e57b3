/*
 * Drives two rows of language flag selectors, primary and secondary, and plays a spoken language
 * name. Start picks the clip list for the app language, and PlaySoundNameLanguage searches that
 * list by ISO code. The chosen clip goes to the login companion or to the local audio source,
 * depending on the active scene. The two Set methods preselect a flag from the account locale,
 * falling back to the app language. ReadySelection checks that both selections are set, and
 * HideSecondaryOptionByPrimary stops the secondary row from offering the primary language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIContainerFlagsLanguage : MonoBehaviour
{
    public List<UIFlagLanguageSelector> primaryOptions;

    public List<UIFlagLanguageSelector> secondaryOptions;

    [HideInInspector]
    public DataController.LANGUAGE primarySelected;

    [HideInInspector]
    public DataController.LANGUAGE secondarySelected;

    public AudioSource audioSource;

    public List<AudioClip> namesInEnglish;
    public List<AudioClip> namesInSpanish;
    public List<AudioClip> namesInPortuguese;

    /// <summary>
    /// Assigned by SetNameLanguagesAudios; it stays unassigned when the app language is anything
    /// other than es, en or pt.
    /// </summary>
    List<AudioClip> list;

    [Header("CASE LOGIN SCENE")]
    public Companion_In_Login companionLogin;

    /// <summary>
    /// Kept between calls, so when no clip name contains the code, the clip from the previous call
    /// is played again.
    /// </summary>
    AudioClip finalAudioClip;

    public void Start()
    {
        SetNameLanguagesAudios();
    }

    public void SetNameLanguagesAudios()
    {
        string currentApplicationLanguage = WelveLorInfo.instance.LANGUAGE_APP.ToLower();

        switch (currentApplicationLanguage)
        {
            case "es":
                list = namesInSpanish;

                break;
            case "en":
                list = namesInEnglish;
                break;
            case "pt":
                list = namesInPortuguese;

                break;
        }
    }

    public void PlaySoundNameLanguage(string isocode)
    {
        // Lowercased because the match below is a case-sensitive substring test.
        isocode = isocode.ToLower();

        foreach (var audio in list)
        {
            // The first clip in list order whose name contains the code wins, so the order of the
            // lists in the inspector decides ties.
            if (audio.name.Contains(isocode))
            {
                finalAudioClip = audio;

                break;
            }
        }

        // The Login scene plays through its companion character instead of this component's own
        // audio source.
        if (SceneManager.GetActiveScene().name == "Login")
        {
            companionLogin.PlayInCompanion(finalAudioClip);
        }
        else
        {
            audioSource.clip = finalAudioClip;
            audioSource.Play();
        }
    }

    public void SetPrimaryFlagLanguage()
    {
        string language = "";
        // Any other user type leaves language empty, so the app language is used below.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            language = DataController.instance.parent.locale;
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            language = DataController.instance.schoolUniqueAccount.locale;
        }

        if (string.IsNullOrEmpty(language))
		{
            language = WelveLorInfo.instance.LANGUAGE_APP;
        }

        Debug.Log("<ui><language> - SetPrimaryFlagLanguage() " + language);

        foreach (var option in primaryOptions)
        {
            // The locale must equal the enum member's name, ignoring case; if no option matches,
            // nothing is selected.
            if (string.Equals(language, option.optionLang.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                option.SetSelectedState();
                Debug.Log("<ui><language> - primarySelected " + primarySelected);
                break;
            }
        }
    }

    public void SetSecondaryFlagLanguage()
    {
        string language = "";
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            language = DataController.instance.parent.locale2;
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            language = DataController.instance.schoolUniqueAccount.locale2;
        }

        if (string.IsNullOrEmpty(language))
        {
            language = WelveLorInfo.instance.LANGUAGE_APP;
        }

        Debug.Log("<ui><language> - SetSecondaryFlagLanguage() " + language);

        foreach (var option in secondaryOptions)
        {
            if (string.Equals(language, option.optionLang.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                option.SetSelectedState();
                break;
            }
        }
    }

    public bool ReadySelection()
    {
        Debug.Log("<ui><language> - ReadySelection() - PL: " + primarySelected + " SL: " + secondarySelected);
        // _null marks a row where nothing has been chosen yet.
        if (primarySelected != DataController.LANGUAGE._null
            && secondarySelected != DataController.LANGUAGE._null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ResetPrimaryOptions()
    {
        foreach (var option in primaryOptions)
        {
            option.SetNormalState();
        }
    }
    public void ResetSecondaryOptions()
    {
        foreach (var option in secondaryOptions)
        {
            option.SetNormalState();
        }
    }

    public void HideSecondaryOptionByPrimary()
    {
        foreach (var option in secondaryOptions)
        {
            // Clearing the secondary choice means a primary change always forces the secondary to
            // be picked again.
            secondarySelected = DataController.LANGUAGE._null;
            option.SetNormalState();
            // Hiding the flag that matches the primary keeps the two selected languages different.
            if (option.optionLang == primarySelected)
            {
                option.gameObject.SetActive(false);
            }
            else
            {
                option.gameObject.SetActive(true);
            }
        }
    }
}
