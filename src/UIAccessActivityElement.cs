/*
 * Drives one activity tile in the activities lists. SetInfo fills the colour, logo and localized
 * name from an ActivityInfo, then sizes the label from the row height of whichever parent window
 * was assigned, so that parent reference must be set before SetInfo runs. On tap, PlayAccess
 * stores the companion name on ChallengeController and sets DataController's AR display mode and
 * return flag. It then either opens the activity through the hub or fills the parent's more-info
 * window with what the user must find to unlock it. SetLocked keeps the lock icon and the locked
 * flag in step.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIAccessActivityElement : MonoBehaviour
{
    public UnityEngine.UI.Image    background;
    public UnityEngine.UI.Image    logo;
    public GameObject              lockObj;
    /// <summary>
    /// Read by PlayAccess to choose between opening the activity and showing the more-info window;
    /// change it through SetLocked so the lock icon matches.
    /// </summary>
    public bool                    locked;
    public UnityEngine.UI.Text              text;
    public RectTransform           accessContainer;
    public RectTransform           textContainer;


    public ActivityInfo info;
    [HideInInspector]
    public UIWindowsAccessActivities windowsAccessActivities;
    [HideInInspector]
    public UIWindowsAccessHubActivitiesDeeplink windowsAccessHubActivitiesDeeplink;


    private bool fromDeepLink;

    public void SetInfo(ActivityInfo info)
    {
        this.info = info;

        // The background colour follows the activity's intelligence slug, not the activity itself.
        background.color = WelveLorInfo.GetColorIntelligences(info.slugIntelligence);
        Sprite img = Resources.Load<Sprite>("Images/Logos Activities/" + info.imgActivity);
        // A missing sprite leaves whatever logo the prefab already shows.
        if(img != null)
        {
            logo.sprite = img;
        }

        // nameActivity is a localization key, and the shown text is its translation.
        text.text = DataController.instance.GetTextUI(info.nameActivity);

        // Sizing must run after the text is set, because the height band is chosen from the
        // label's character count.
        SetSizeTextContainer();
    }

    public void SetSizeTextContainer()
    {
        float w = 0;
        float h = 0;

          // Width and height stay 0 unless exactly one of the two parent windows is set; the
          // deeplink window is checked before the activities window.
          if (windowsAccessActivities && windowsAccessHubActivitiesDeeplink) Debug.LogError("NULL windowsAccessActivities");
        else if (windowsAccessHubActivitiesDeeplink)
        {
            fromDeepLink = true;
            if(WelveLorInfo.IsTablet())
            {
                // Tablets give the label 40% of the container width and phones 30%, and the label
                // sits 73% of a row height below its anchor. Example: a 1000-wide container on a
                // tablet gives w = 400, and a row height of 200 gives h = -146.
                w = (accessContainer.rect.width * 0.4f);
                h = -windowsAccessHubActivitiesDeeplink.hRowActivity * 0.73f;

            }
            else 
            {                
                w = (accessContainer.rect.width * 0.3f);
                h = -windowsAccessHubActivitiesDeeplink.hRowActivity * 0.73f;
            }
            
        }     
        else if (windowsAccessActivities)
        {
            fromDeepLink = false;
            if(WelveLorInfo.IsTablet())
            {
                w = (accessContainer.rect.width * 0.4f);
                h = -windowsAccessActivities.hRowActivity * 0.73f;

            }
            else 
            {
                w = (accessContainer.rect.width * 0.3f);
                h = -windowsAccessActivities.hRowActivity * 0.73f;
            }
        }
        
        float textH = 0;

        // Label height is a fraction of the width chosen by character count. Example: with w =
        // 400, an 18-character name falls in the up-to-21 band and gets 400 × 0.24 = 96; a name
        // over 30 characters gets 140.
        if (text.text.Length <= 14) {
            textH = w * 0.15f;
        } else if (text.text.Length <= 17) {
            textH = w * 0.16f;
        } else if (text.text.Length <= 21) {
            textH = w * 0.24f;
        } else if (text.text.Length <= 22) {
            textH = w * 0.2f;
        } else if (text.text.Length <= 26) {
            textH = w * 0.26f;
        } else if (text.text.Length <= 30) {
            textH = w * 0.27f;
        } else {
            textH = w * 0.35f;
        }

        textContainer.sizeDelta = new Vector2(w, textH);

            textContainer.anchoredPosition = new Vector2(0, h);

    }

    /// <summary>
    /// The only shown setter for locked, keeping the icon and the flag together.
    /// </summary>
    public void SetLocked(bool l)
    {
        lockObj.SetActive(l);
        locked = l;
    }

    /// <summary>
    /// Maps the activity's intelligence slug to the companion name used by challenges; the six
    /// listed slugs get names from WelveLorInfo, INTER gets a fixed name, and INTRA or any unknown
    /// slug gets "Normal".
    /// </summary>
    public void SetCompanionIntelligence()
    {
        string companionIntelligence = ""; 
        switch (info.slugIntelligence)
        {
            case "LIN":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.LIN);
                break;
            case "MAT":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.MAT);
                break;
            case "KIN":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.KIN);
                break;
            case "VIS":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.VIS);
                break;
            case "MUS":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.MUS);
                break;
            case "NAT":
                companionIntelligence = WelveLorInfo.instance.GetNameSlugIntelligence(INTELLIGENCE.NAT);
                break;
            case "INTER":
                companionIntelligence = "Oldman";
                break;
            case "INTRA":
                companionIntelligence = "Normal";
                break;
            default:
                companionIntelligence = "Normal";
                break;
        }

        ChallengeController.instance.companionIntelligence = companionIntelligence;
    }

    /// <summary>
    /// Selects the AR display mode, then either opens the activity or fills the more-info window.
    /// In that window, trial mode asks for a cube or a book, and CALBENIX asks for the first product
    /// the user does not own.
    /// </summary>
    public void PlayAccess()
    {
        Debug.Log("<ui><windows><activities> - PlayAccess() " + locked + " " + info.slugActivity);
        SetCompanionIntelligence();

        // The return-to-last-display flag starts false in Spanish and true in other languages; the
        // book and cube branches below can still clear it.
        if (DataController.lang == DataController.LANGUAGE.ES)
        {
            DataController.instance.returnLastARDisplay = false;
        } 
        else 
        {
            DataController.instance.returnLastARDisplay = true;
        }

        // A non-empty books list switches to book mode. An empty list switches to cubes only when
        // cubes are already the display, and CALBENIX is left as it is. A null list changes no mode.
        if (info.books != null)
        {
            if (info.books.Count > 0)
            {
                Debug.Log("<ui><windows><activities> - PlayAccess() - Play in mode CX");
                if (DataController.ARDisplay == ARDISPLAY.BOOKS)
                {
                    DataController.instance.returnLastARDisplay = false;
                }
                DataController.instance.SetBOOKSByTouchActivities();
            } 
            else 
            {
                if (DataController.ARDisplay == ARDISPLAY.CUBES)
                {
                    Debug.Log("<ui><windows><activities> - PlayAccess() - Play in mode PLEIQ");
                    DataController.instance.returnLastARDisplay = false;
                    DataController.instance.SetCUBESByTouchActivities();
                }
                else if (DataController.ARDisplay == ARDISPLAY.CALBENIX)
                {
                    Debug.Log("<ui><windows><activities> - PlayAccess() - Play in mode CALBENIX");
                }
                
            }
        }

       
        // In trial mode only the locked flag decides: unlocked opens at once, locked shows a hint
        // in the more-info window.
        if (DataController.instance.InTrialdMode())
        {
            if (!locked)
            {
                WelveLorInfo.instance.HubAccessActivities.OpenActivity(info, true);
            } 
            else
            {
                // This path uses windowsAccessActivities, so a locked tile in trial mode needs
                // that parent set, not only the deeplink one.
                windowsAccessActivities.ShowWindowsMoreInfo(true);
                // The hint follows the parent's static view flags: cube view asks for a cube, book
                // view asks for one of the activity's books picked at random.
                if (UIWindowsAccessActivities.viewActivityON)
                {
                    windowsAccessActivities.textTitleMoreInfo.text = DataController.instance.GetTextUI ("ui_find_activity_cubes");
                    windowsAccessActivities.ShowCube();
                } 
                else if (UIWindowsAccessActivities.viewBookON)
                {
                    // The picked book ID is also lower-cased to build the localized title key and
                    // the audio path.
                    string randomBook = info.books[Random.Range(0, info.books.Count)].ToString();
                    string bookID = randomBook.ToLower();

                    // This one book ID gets the horizontal layout; every other ID gets the
                    // vertical one.
                    if (randomBook == "BN3")
                    {
                        windowsAccessActivities.ShowBookHorizontal(randomBook);
                    }
                    else
                    {
                        windowsAccessActivities.ShowBookVertical(randomBook);
                    }
                    windowsAccessActivities.SetURLButtonMoreInfo(randomBook);
                    randomBook = DataController.instance.GetTextUI("ui_cx_" + bookID);
                    // The title is the localized prompt followed by the book's localized name in
                    // quotes.
                    windowsAccessActivities.textTitleMoreInfo.text = DataController.instance.GetTextUI("ui_find_activity_book_cx") + "\"" + randomBook + "\"";
                    // Title audio is optional; nothing plays when no clip exists for the current
                    // language.
                    AudioClip titleBook = Resources.Load<AudioClip>("Sounds/CX/Names Titles/" + DataController.lang + "/title_name_" + bookID);
                    if (titleBook != null)
                    {
                        windowsAccessActivities.audioMoreInfo.clip = titleBook;
                        windowsAccessActivities.audioMoreInfo.Play();
                    }
                }
                
            }
        } else {
            // Outside trial mode only a locked activity in CALBENIX display gets the more-info
            // window; every other case opens the activity.
            if (DataController.ARDisplay == ARDISPLAY.CALBENIX)
            {
                if (locked)
                {
                    Debug.Log("<ui><windows><activities> - LOCKED " + info.slugActivity + " obj: " + gameObject.name);
                    windowsAccessActivities.ShowWindowsMoreInfo(true);

                    string nameActivity = info.slugActivity;
                    Debug.Log("<ui><windows><activities> - NAME: " + nameActivity);
                    if(!string.IsNullOrEmpty(nameActivity))
                    {
                        // Walks the products that use this challenge and stops at the first one
                        // the user does not own. If all are owned, productNeed stays NULL and the
                        // window stays open without product content.
                        List<ARTELMODE> products = DataController.instance.GetProductsWhereUseChallenge(nameActivity);
                        ARTELMODE productNeed = ARTELMODE.NULL;
                        Debug.Log("<ui><windows><activities> - LOCKED " + products.Count);
                        foreach(ARTELMODE product in products)
                        {
                            Debug.Log("<ui><windows><activities> - " + product);
                            if (!DataController.instance.HaveProductCalbenix(product))
                            {
                                productNeed = product;
                                break;
                            }
                            else
                            {
                                Debug.Log("<ui><windows><activities> - HAVE PRODUCT " + product);
                            }
                        }
                        if (productNeed != ARTELMODE.NULL)
                        {
                            windowsAccessActivities.ShowCalbenix(productNeed);
                            windowsAccessActivities.SetURLButtonMoreInfoCalbenix(productNeed);
                            // The product's lower-cased enum name builds both the localized name
                            // key and the audio file name below.
                            string nameProduct = DataController.instance.GetTextUI("calbenix_product_" + productNeed.ToString().ToLower());
                            windowsAccessActivities.textTitleMoreInfo.text = DataController.instance.GetTextUI("ui_find_activity_product_calbenix") + " \"" + nameProduct + "\"";
                            AudioClip titleProduct = Resources.Load<AudioClip>("Sounds/Calbenix/Names Products/" + DataController.lang + "/calbenix_product_" + productNeed.ToString().ToLower());
                            if (titleProduct != null)
                            {
                                windowsAccessActivities.audioMoreInfo.clip = titleProduct;
                                windowsAccessActivities.audioMoreInfo.Play();
                            }
                        }

                    }
                }
                else
                {
                    WelveLorInfo.instance.HubAccessActivities.OpenActivity(info, true);
                }
            }
            else
            {
                WelveLorInfo.instance.HubAccessActivities.OpenActivity(info, true);
            }
        }

    }

}
