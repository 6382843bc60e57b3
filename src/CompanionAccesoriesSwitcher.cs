/*
 * Shows one companion outfit at a time by toggling groups of accessory objects. Each call to
 * SetCompanionType first hides the groups and shows the Normal set. The chosen type then either
 * adds its own group on top of Normal or replaces Normal with it. Start applies
 * companionInitialType unless it is None or passFirst is set, which leaves the choice to a later
 * SetCompanionType call. A type string that matches no case leaves just the Normal set visible.
 */
using UnityEngine;

public class CompanionAccesoriesSwitcher : MonoBehaviour {

    /// <summary>
    /// Set from code only; when true, Start still hides all accessories but skips applying the
    /// initial type.
    /// </summary>
    [HideInInspector]
    public bool passFirst;
    public CompanionType companionInitialType;
    public GameObject[] accesories_Naturalistic;
    public GameObject[] accesories_Linguistic;
    public GameObject[] accesories_Kinesthetic;
    public GameObject[] accesories_Musical;
    public GameObject[] accesories_Visual;
    public GameObject[] accesories_Logical;
    public GameObject[] accesories_Oldman;
    public GameObject[] accesories_Beach;
    public GameObject[] accesories_Sleepy;
    public GameObject[] accesories_Skate;
    public GameObject[] accesories_Girl;
    public GameObject[] accesories_Guaso;
    public GameObject[] accesories_Gardener;
    public GameObject[] accesories_Normal;
    public GameObject[] accesories_Sister;
    public GameObject[] accesories_Dad;
    public GameObject[] accesories_Mom;

    void Start () {
        // With None, Start changes nothing, and the objects keep whatever active state the scene
        // gave them.
        if (companionInitialType!=CompanionType.None) {
            HideAllElements();
            Debug.Log("<companion> - START " + passFirst);
            if (!passFirst) {
                Debug.Log("<companion> - INSIDE");
                SetCompanionType(companionInitialType.ToString());
            }
        }
    }

    /// <summary>
    /// Matches type against exact, case-sensitive strings, so callers must pass
    /// CompanionType.ToString() output or the same literals.
    /// </summary>
    public void SetCompanionType (string type) {
        Debug.Log("<companion> - SetCompanionType() " + type + " " + passFirst);
        // Guaso and Gardener are cleared here because HideAllElements, run by SetNormal below,
        // does not touch those two groups; both are checked for null first.
        if (accesories_Guaso!=null)
        {
            foreach (GameObject go in accesories_Guaso)
            {
                go.SetActive(false);
            }
        }
        if (accesories_Gardener!=null)
        {
            foreach (GameObject go in accesories_Gardener)
            {
                go.SetActive(false);
            }
        }

        // Resets to a known state with all groups hidden and Normal shown; cases that call
        // SetNormal(false) hide Normal again before showing their own group.
        SetNormal(true);
        switch (type) {
            // Normal and Intrapersonal leave only the Normal set visible.
            case "Normal":
                break;
            // Naturalistic, Kinesthetic, Linguistic, Logical, Beach and Girl are worn on top of
            // the Normal set.
            case "Naturalistic":
                foreach (GameObject go in accesories_Naturalistic)
                {
                    go.SetActive(true);
                }
                break;
            case "Kinesthetic":
                foreach (GameObject go in accesories_Kinesthetic)
                {
                    go.SetActive(true);
                }
                break;
            case "Linguistic":
                foreach (GameObject go in accesories_Linguistic)
                {
                    go.SetActive(true);
                }
                break;
            // Musical and Visual replace the Normal set rather than adding to it.
            case "Musical":
                SetNormal(false);
                foreach (GameObject go in accesories_Musical)
                {
                    go.SetActive(true);
                }
                break;
            case "Visual":
                SetNormal(false);
                foreach (GameObject go in accesories_Visual)
                {
                    go.SetActive(true);
                }
                break;
            case "Logical":
                foreach (GameObject go in accesories_Logical)
                {
                    go.SetActive(true);
                }
                break;
            case "Intrapersonal":
                break;
            // Interpersonal reuses the Oldman group, so it looks the same as Oldman.
            case "Interpersonal":
                SetNormal(false);
                foreach (GameObject go in accesories_Oldman)
                {
                    go.SetActive(true);
                }
                break;
            case "Oldman":
                SetNormal(false);
                foreach (GameObject go in accesories_Oldman)
                {
                    go.SetActive(true);
                }
                break;
            case "Beach":
                foreach (GameObject go in accesories_Beach)
                {
                    go.SetActive(true);
                }
                break;
            case "Sleepy":
                SetNormal(false);
                foreach (GameObject go in accesories_Sleepy)
                {
                    go.SetActive(true);
                }
                break;
            case "Skate":
                // Same result as SetNormal(false): Normal objects are hidden and Skate is shown
                // alone.
                foreach (GameObject go in accesories_Normal)
                {
                    go.SetActive(false);
                }
                foreach (GameObject go in accesories_Skate)
                {
                    go.SetActive(true);
                }
                break;
            case "Girl":
                foreach (GameObject go in accesories_Girl)
                {
                    go.SetActive(true);
                }
                break;
            // Guaso, Gardener, Dad, Mom and Sister each replace Normal, and each is skipped
            // without error when its array is null.
            case "Guaso":
                SetNormal(false);
                if (accesories_Guaso!=null)
                {
                    foreach (GameObject go in accesories_Guaso)
                    {
                        go.SetActive(true);
                    }
                }
                break;
            case "Gardener":
                SetNormal(false);
                if (accesories_Gardener!=null)
                {
                    foreach (GameObject go in accesories_Gardener)
                    {
                        go.SetActive(true);
                    }
                }
                break;
            case "Dad":
                SetNormal(false);
                if (accesories_Dad!=null)
                {
                    foreach (GameObject go in accesories_Dad)
                    {
                        go.SetActive(true);
                    }
                }
                break;
            case "Mom":
                SetNormal(false);
                if (accesories_Mom!=null)
                {
                    foreach (GameObject go in accesories_Mom)
                    {
                        go.SetActive(true);
                    }
                }
                break;
            case "Sister":
                SetNormal(false);
                if (accesories_Sister!=null)
                {
                    foreach (GameObject go in accesories_Sister)
                    {
                        go.SetActive(true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Calls HideAllElements first, so every group except Guaso and Gardener is off, then sets only
    /// the Normal group to s; with false, nothing from those lists stays visible.
    /// </summary>
    void SetNormal (bool s)
    {
        HideAllElements();
        foreach (GameObject go in accesories_Normal)
        {
            go.SetActive(s);
        }
    }

    //ESCONDER LOS ELEMENTOS DEL PERSONAJE PARA fADE
    void HideAllElements() {
        // Turns off every listed group, Normal included; a null array here throws, since these
        // loops have no null checks.
        foreach (GameObject go in accesories_Naturalistic)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Linguistic)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Kinesthetic)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Musical)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Visual)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Logical)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Oldman)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Beach)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Sleepy)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Skate)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Girl)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Dad)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Mom)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Sister)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in accesories_Normal)
        {
            go.SetActive(false);
        }
    }
}
