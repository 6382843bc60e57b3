/*
 * Describes one activity for serialized catalogues, including its identifiers, image, type, flags,
 * languages and books; its methods answer membership questions by linear search over those lists.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActivityInfo
{
    #region Variables
    public string slugActivity;
    public string nameActivity;
    public string imgActivity;
    public string slugIntelligence;

    public List<DataController.LANGUAGE> languages;

    public TYPE_ACTIVITY typeActivity;
    public CATEGORY_ACTIVITY categoryActivity;

    public bool haveTutorial = true;
    public bool haveChallenge = true;

    public bool inTrial;
    public bool hideAccess;
    public bool isAnNumberExp;

    public List<BOOK_CX> books;
    #endregion

    #region Methods
    /// <summary>
    /// Converts the app's ISO language code to a LANGUAGE value through DataController, then scans
    /// languages for it; an empty list gives false.
    /// </summary>
    public bool EnableForCurrentLanguage()
    {
        // Transform the LANGUAGE string to LANGUAGE enum.
        DataController.LANGUAGE language = DataController.instance.GetLanguageEnumByIsocode(
            WelveLorInfo.instance.LANGUAGE_APP);

        foreach (DataController.LANGUAGE lang in languages)
        {
            if (lang.Equals(language))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares enum names, so lang must be a LANGUAGE member name, not an ISO code.
    /// </summary>
    public bool EnableForLanguage(string lang)
    {
        foreach (DataController.LANGUAGE l in languages)
        {
            if (l.ToString() == lang)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches s against BOOK_CX member names, case-sensitive; empty books gives false.
    /// </summary>
    public bool HaveBookActived(string s)
    {
        foreach (BOOK_CX book in books)
        {
            if (book.ToString() == s)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
