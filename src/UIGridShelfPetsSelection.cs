/*
 * Builds a scrolling grid of pet cards, dogs first and then cats, three to a row, and opens a
 * detail view for the pet that is tapped. CreatItems lays out the rows and cards from sizes
 * derived from the panel width. After that, the cover images load one at a time, each load
 * starting the next. Tapping a card switches view1 to view2, fills in the name, stars and voice,
 * and downloads a 3D model that cameraPet renders into rawImageCam. The back button uses indexView
 * to close either the detail view or the whole shelf. Static flags such as need3DPet, needScanPet
 * and needActivedPet are set here for other code to read.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Linq;

public class UIGridShelfPetsSelection : MonoBehaviour
{
    public UIController uiController;

    public AudioClip audioClipIntro;
    public AudioSource audioSource;

    [Header("Prefabs")]
    public GameObject cardCalbenixPetsSelection;
    public GameObject rowLineContainerEmpty;
    [Header("ScrollView")]
    public RectTransform contenScrollView;

    [Header("Prefabs")]
    public GameObject view1;

    public GameObject view2;
    [Header("View 2")]
    public Text namePet;
    public AnimateScalePopUp animTextNamePet;
    public AudioSource audioSource1;
    public AudioSource audioSource2;
    public AudioSource audioSource3;
    public UIPetStarsCalbenix feature1;
    public UIPetStarsCalbenix feature2;
    public UIPetStarsCalbenix feature3;
    public UIPetStarsCalbenix feature4;
    public GameObject loaderCube3D;

    [Header("Render Camera")]
    public Camera cameraPet;
    public RawImage rawImageCam;
    public GameObject contPetDog;
    public GameObject contPetCat;
    public Text textButtonAR;

    /// <summary>
    /// TouchButtonBack reads this: 0 closes the shelf and 1 goes back from the detail view to the
    /// grid.
    /// </summary>
    [HideInInspector] public int indexView;


    private GameObject currentPetObj;
    private CalbenixPetInfo pi;
    private AsyncExperienceLoader ael;
    //Store temporality audio before play
    private string lastAudio;
    private bool isCat;
    /// <summary>
    /// Raised when a download starts and when the detail view closes. RunDownload compares it with
    /// the value it captured to drop results that are out of date.
    /// </summary>
    private int downloadRequest;

    /// <summary>
    /// Layout sizes, all derived from the panel width in BuildGridPetsSelection. Example: a width
    /// of 900 gives hRow 450, wTemp 243, space 27 and initialSpace 247.5.
    /// </summary>
    private float hRow;
    private float wRow;
    private float hTemp;
    private float wTemp;
    private float width;
    private float initialSpace;
    private float initialPosRowY;
    private float space;
    private float initialPosTemplateX;

    /// <summary>
    /// Slots per row used by PutItemInRow; set to 3 when the grid is built.
    /// </summary>
    private int ITEMS_BY_ROWS;
    /// <summary>
    /// Index of the next item to place. It is shared across PutItemInRow calls so each row
    /// continues where the last one stopped.
    /// </summary>
    private int itemIndex;
    /// <summary>
    /// Rows created, used to size the scroll content.
    /// </summary>
    private int finalNumRows;

    /// <summary>
    /// Static; HideShelfView1 clears it.
    /// </summary>
    public static bool opened;
    public static bool needActivedPet;
    /// <summary>
    /// The grid is built once; later calls to BuildGridPetsSelection go to RefreshPets.
    /// </summary>
    private bool created;

    private float finalHRow;
    private RectTransform rect;
    private RectTransform rectRow;

    /// <summary>
    /// Static; the cover tapped last. The info buttons and TouchSeeInAR read its petInfo.
    /// </summary>
    [HideInInspector] public static UIGridCoverCalbenixPetSelection currentPetSelected;
    /// <summary>
    /// Covers in creation order; cover loading and ResetStatus walk through it.
    /// </summary>
    private List<UIGridCoverCalbenixPetSelection> itemsCalbenix;


    //Counters
    private int indexCoverImg;
    private UIImageDownload currentImgDowload;

    /// <summary>
    /// Set when the user leaves for AR scanning with an unlocked pet.
    /// </summary>
    public static bool needScanPet = false;
    /// <summary>
    /// True from a tap until a model is placed, or until the detail view closes.
    /// </summary>
    public static bool need3DPet = false;

    /// <summary>
    /// Row objects created by CreatItems; CleanOldObjects destroys them.
    /// </summary>
    private List<GameObject> objCreated;

    /// <summary>
    /// Plays the intro clip if one is assigned and shows the companion banner with the localized
    /// text.
    /// </summary>
    public void PlayMsgSelectPet(){
        audioSource.clip = audioClipIntro;
        if(audioSource.clip != null) audioSource.Play();
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextUI("ui_calbenix_grid_select_pet"));
        UIViewsController.instance.companionMsg.ShowMessage(0.0f, false);
    }

    /// <summary>
    /// First removes any AR pet canvas left over and restores the bottom buttons, then shows the
    /// prompt and builds the grid if it does not exist yet.
    /// </summary>
    public void BuildGridPetsSelection()
    {
        if (PleIQDataTrackable.canvasCalbenixPetAR != null)
        {
            Destroy(PleIQDataTrackable.canvasCalbenixPetAR);
            UICalbenixPetControllerAR.currentPetRealistic = null;
            if(uiController!=null) uiController.ShowButtonsBottomInARView(true);
        }
        PlayMsgSelectPet();
        // No secundaria
        PleIQReminderPlayChallenge.reminderPlayChallengeStop = true;
        if (!created)
        {
            indexView = 0;
            rect = GetComponent<RectTransform>();
            width = rect.rect.width;
            WelveLorInfo.SetWidthDevice(width);
            ITEMS_BY_ROWS = 3;
            wRow = width;
            hRow = wRow * 0.5f; //h de la fila
            hTemp = hRow;
            wTemp = wRow * 27 / 100; //w de cada item
            space = hRow * 6 / 100;
            initialSpace = hRow * 0.55f; //+moves space tpy
            initialPosRowY = -initialSpace;
            finalNumRows = 0;
            itemsCalbenix = new List<UIGridCoverCalbenixPetSelection>();
            CreatItems();
            // Content height is rows × hRow + rows × space + initialSpace. Example: 4 rows at
            // width 900 give 1800 + 108 + 247.5 = 2155.5.
            contenScrollView.sizeDelta = new Vector2(width, hRow * finalNumRows + finalNumRows * space + initialSpace);
            created = true;
        }
        else
        {
            RefreshPets();
        }
    }

    private void RefreshPets()
    {
    }

    /// <summary>
    /// Lists dogs and then cats, creates ceil(count / 3) rows and fills each one, then starts
    /// loading the covers.
    /// </summary>
    private void CreatItems()
    {
        //bloqued and dogs
        Debug.Log("<ui><grid><calbenix> - CreatItems()");
        List<CalbenixPetInfo> itemsQuery = new List<CalbenixPetInfo>();
        itemsQuery.AddRange(WelveLorInfo.instance.petsInfo.petsDogs);
        itemsQuery.AddRange(WelveLorInfo.instance.petsInfo.petsCats);

        objCreated = new List<GameObject>();

        //En movil tresito por raya
        int quatityItems = itemsQuery.Count;
        int rowsNeeded = 0;
        int ITEMS_BY_ROW_TABLET = 0;
        float numRes = 0.0f;
        // Both branches use 3 per row; 7 pets, for example, give 3 rows.
        if (WelveLorInfo.IsTablet())
        {
            ITEMS_BY_ROW_TABLET = 3;
            numRes = ((float)quatityItems / ITEMS_BY_ROW_TABLET);
            rowsNeeded = Mathf.CeilToInt(numRes);
        }
        else
        {
            ITEMS_BY_ROW_TABLET = 3;
            numRes = ((float)quatityItems / ITEMS_BY_ROW_TABLET);
            rowsNeeded = Mathf.CeilToInt(numRes);
        }
        Debug.Log("<ui><grid> - CreatItemsCategory() " + itemsQuery.Count + " rows: " + rowsNeeded + " quatityItems: " + quatityItems + " numRes: " + numRes.ToString("0.00"));

        // Placement restarts from the first item in the list.
        itemIndex = 0;
        //Displace y initial
        if (WelveLorInfo.IsTablet())
        {
            // Tablets and phones differ only in how far the first row is shifted down from
            // -initialSpace.
            initialPosRowY *= 1.1f;
        } else {
            initialPosRowY *= 1.5f;
        }

        // Each row is parented with its local values kept, placed at the current Y, filled, sized
        // wRow × hRow × 0.7 and then stepped down by 95% of that height. At width 900 the row
        // height is 315 and the step is 299.25.
        for (int i = 0; i < rowsNeeded; i++)
        {
            GameObject objc =GameObject.Instantiate(rowLineContainerEmpty);
            objCreated.Add(objc);
            rectRow = objc.GetComponent<RectTransform>();
            //Num of rows y heigth
            finalNumRows += 1;
            //Set parent to row
            rectRow.SetParent(contenScrollView.transform, false);

            rectRow.anchoredPosition = new Vector2(0f, initialPosRowY);
            //put items in row
            PutItemInRow(itemsQuery, i);
            //set height w row
            finalHRow = hRow * 0.7f;

            rectRow.sizeDelta = new Vector2(wRow, finalHRow);
            Debug.Log("<ui><grid> - Object " + i + " // " + wRow + " " + finalHRow);
            //New initial y
            initialPosRowY -= finalHRow * 0.95f;
        }
        BeginLoadImageCovers();

    }

    /// <summary>
    /// Fills up to ITEMS_BY_ROWS slots from itemIndex, choosing X from the total item count rather
    /// than the count in this row. With more than two items, X is center − wTemp − space, center
    /// and center + wTemp + space; at width 900 that is 180, 450 and 720.
    /// </summary>
    public void PutItemInRow(List<CalbenixPetInfo> items, int i)
    {
        float initialPosTemplateY = 0.0f;
        for (int j = 1; j <= ITEMS_BY_ROWS; j++)
        {
            if (itemIndex <= items.Count - 1)
            {
                // One item is centered. With exactly two, they sit at center ± wTemp × 0.7.
                if (items.Count == 1)
                {
                    this.initialPosTemplateX = width / 2;
                }
                else if (j == 1)
                {
                    if (items.Count > 2)
                    {
                        this.initialPosTemplateX = (width / 2) - wTemp - space;
                    }
                    else
                    {
                        if (itemIndex != (items.Count - 1))
                        {
                            this.initialPosTemplateX = (width / 2) - wTemp * 0.7f;
                        }
                        else
                        {
                            this.initialPosTemplateX = (width / 2);
                        }
                    }
                }
                else if (j == 2)
                {
                    if (items.Count > 2)
                    {
                        this.initialPosTemplateX = (width / 2);
                    }
                    else
                    {
                        this.initialPosTemplateX = (width / 2) + wTemp * 0.7f;
                    }
                }
                else if (j == 3)
                {
                    this.initialPosTemplateX = (width / 2) + wTemp + space;
                }
                GameObject l = null;
                CalbenixPetInfo petInfo = items[itemIndex];
                l = Instantiate(cardCalbenixPetsSelection) as GameObject;

                var gridCover = l.GetComponent<UIGridCoverCalbenixPetSelection>();
                // Each card gets its name, its info and a reference back here. Pets with pass are
                // always shown as active; the others ask the cover for their status.
                gridCover.textProduct.text = DataController.instance.GetTextNameCharacter(petInfo.slugPet);
                gridCover.petInfo = petInfo;
                gridCover.info = this;
                
                //Verifica si el item está activo según su id               
                if(!gridCover.petInfo.pass)gridCover.SetPetActived(gridCover.GetStatusPet());
                else gridCover.SetPetActived(true);

                itemsCalbenix.Add(gridCover);

                itemIndex++;

                if (l != null)
                {
                    l.name = "Template_" + j;
                    // this.rect is reused for each card and overwrites the panel rect taken in
                    // BuildGridPetsSelection.
                    this.rect = l.GetComponent<RectTransform>();
                    this.rect.SetParent(this.rectRow.transform, false);

                    // The card side is wTemp × 1.2 on a tablet and × 1.3 on a phone, with the
                    // height 10% taller. Example: a phone at width 900 gives 315.9 × 347.49.
                    var hCard = finalHRow;
                    if (WelveLorInfo.IsTablet())
                    {
                        hCard = wTemp*1.2f;
                    } else {
                        hCard = wTemp*1.3f;
                    }
                    this.rect.sizeDelta = new Vector2(hCard, hCard * 1.1f);
                    this.rect.anchoredPosition = new Vector2(this.initialPosTemplateX, initialPosTemplateY);

                }
                else
                {
                    Debug.LogError("<ui><grid> - PutItemInRow - template null");
                }
            }
        }
    }

    #region Load Covers
    /// <summary>
    /// Starts the chain that loads the covers from the first one.
    /// </summary>
    private void BeginLoadImageCovers()
    {
        Debug.Log("<calbenix> = BeginLoadImageCovers()");
        indexCoverImg = 0;
        ContinueLoadImageCovers();
    }

    /// <summary>
    /// Only one cover loads at a time: each image's onDoneLoad points to NextImage, which starts
    /// the next. The chain ends once the index passes the last cover.
    /// </summary>
    private void ContinueLoadImageCovers()
    {
        if (indexCoverImg < itemsCalbenix.Count)
        {
            currentImgDowload = itemsCalbenix[indexCoverImg].imgDownload;
            currentImgDowload.onDoneLoad = NextImage;
            // The file name is "img_" plus the slug in lowercase plus ".png", added to the base
            // URL of the pet images.
            string img = "img_" + itemsCalbenix[indexCoverImg].petInfo.slugPet.ToLower() + ".png";
            if (currentImgDowload != null) currentImgDowload.LoadImgByUrl(WelveLorInfo.URL_PETS_CALBENIX_IMGS + img, img, true, false, false, false, false);
        }

    }

    /// <summary>
    /// The flag passed in is not used, so the next cover starts whatever the outcome of the last
    /// one.
    /// </summary>
    private void NextImage(bool opt)
    {
        indexCoverImg++;
        ContinueLoadImageCovers();
    }
    #endregion

    /// <summary>
    /// Destroys the row objects, together with the cards parented under them, or creates the list
    /// if it is missing.
    /// </summary>
    public void CleanOldObjects()
    {
        if (objCreated != null)
        {
            if (objCreated.Count > 0)
            {
                Debug.Log("<grid> - CleanOldObjects() " + objCreated.Count);
                foreach (GameObject obj in objCreated)
                {
                    Destroy(obj);
                }
            }
        }
        else
        {
            objCreated = new List<GameObject>();
        }
    }

    /// <summary>
    /// Closes the whole shelf, hides the companion message, resets the reminder and clears the
    /// static flags.
    /// </summary>
    public void HideShelfView1()
    {
        uiController.HideCanvasShelfNow();
        uiController.ShowShelfPetsSelection(false);
        uiController.gridShelf.TouchButtonBack();
        UIViewsController.instance.companionMsg.HideMessageNow();
        PleIQReminderPlayTracking.ResetReminderByObservingUI();
        opened = false;
        needActivedPet = false;
    }

    /// <summary>
    /// Goes back from the detail view to the grid, stopping the info audio, removing the model,
    /// greying the stars and refreshing each cover's status.
    /// </summary>
    public void HideShelfView2()
    {
        StopAudioTypes();
        DestroyOldPet(contPetDog);
        DestroyOldPet(contPetCat);
        cameraPet.gameObject.SetActive(false);
        ResetStars();
        ResetStatus();
        indexView--;
        // Invalidates a download still in progress, so its model is never placed.
        downloadRequest++;
        loaderCube3D.SetActive(false);
        view2.SetActive(false);
        view1.SetActive(true);
        need3DPet = false;
        needActivedPet = false;
        UIViewsController.instance.companionMsg.ShowMessageNow();
    }

    /// <summary>
    /// Stops the intro or name audio before the view is chosen.
    /// </summary>
    public void TouchButtonBack()
    {
        if (audioSource.isPlaying) audioSource.Stop();
        if (indexView == 0)
        {
            HideShelfView1();
        }
        else if (indexView == 1)
        {
            HideShelfView2();
        }
    }

    /// <summary>
    /// Opens the detail view for the tapped pet: its name, spoken name, four star ratings and
    /// model. An unlocked pet gets the AR label; a locked one gets a black render and the
    /// activation label.
    /// </summary>
    public void TouchPetInGrid(CalbenixPetInfo petInfo, UIGridCoverCalbenixPetSelection cover)
    {
        need3DPet = true;
        pi = petInfo;
        currentPetSelected = cover;
        view1.SetActive(false);
        view2.SetActive(true);
        UIViewsController.instance.companionMsg.HideMessageNow();
        // The spoken name is loaded from Resources by slug; when no clip is found, nothing plays.
        AudioClip clip = Resources.Load("Sounds/Calbenix/Names Pets/ES/" + petInfo.slugPet) as AudioClip;

        namePet.text = DataController.instance.GetTextNameCharacter(petInfo.slugPet);
        animTextNamePet.TouchOneTime();

        feature1.numberStars = petInfo.parameters.friendliness;
        feature2.numberStars = petInfo.parameters.trainability;
        feature3.numberStars = petInfo.parameters.energy;
        feature4.numberStars = petInfo.parameters.care;

        feature1.ShowStars();
        feature2.ShowStars();
        feature3.ShowStars();
        feature4.ShowStars();

        if (clip != null)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }

        if (cover.actived || petInfo.pass)
        {
            rawImageCam.color = Color.white;
            textButtonAR.text = "Ver en Realidad\nAumentada";
        }
        else
        {
            rawImageCam.color = Color.black;
            textButtonAR.text = "Activar\nMascota";
        }

        //Destroy last model loaded
        DestroyOldPet(contPetDog);
        DestroyOldPet(contPetCat);
        //Create new pet
        TryDownload();
    }

    /// <summary>
    /// Reuses or adds the loader component, marks a new request and starts the download.
    /// </summary>
    private void TryDownload()
    {
        Debug.Log("<loader><ar> - TryDownload()");
        loaderCube3D.SetActive(true);
        ael = gameObject.GetComponent<AsyncExperienceLoader>();
        if (ael == null)
        {
            ael = gameObject.AddComponent<AsyncExperienceLoader>();
        }
        downloadRequest++;
        StartCoroutine(RunDownload());
    }

    /// <summary>
    /// Loads the asset path "obj/realistic/" plus the slug. Example: tapping A makes request 1,
    /// going back makes 2 and tapping B makes 3, so A's coroutine sees 1 ≠ 3 and exits.
    /// </summary>
    private IEnumerator RunDownload()
    {
        Debug.Log("<loader><ar> - RunDownload()");
        //DEFINIR RUTA
        string path = "obj/realistic/" + pi.slugPet;

        int request = downloadRequest;
        yield return ael.BeginLoadExperienceAssets(pi.slugPet, "", new string[] { path });
        if (request != downloadRequest) yield break;
        if (ael.Error)
        {
            Debug.Log("<loader><ar> - Error");
            loaderCube3D.SetActive(false);
            // On an error the loader is hidden; the internet prompt appears only if the quick
            // connection check fails.
            if (!WelveLorInfo.CheckInternetFast(false, true))
            {
                UIViewsController.instance.PlayNeedInternet();
            }
            yield break;
        }
        SetPet3D();
    }

    /// <summary>
    /// Places the loaded prefab under the dog container when the slug contains "dog" and under the
    /// cat container otherwise, then renders it and starts a random voice and animation.
    /// </summary>
    private void SetPet3D()
    {
        Debug.Log("<loader><ar> - SetPet3D()");
        loaderCube3D.SetActive(false);
        if (ael.prefab != null)
        {
            currentPetObj = Instantiate(ael.prefab) as GameObject;
            PetRealistic petRealistic = currentPetObj.GetComponent<PetRealistic>();
            if (pi.slugPet.Contains("dog"))
            {
                currentPetObj.transform.SetParent(contPetDog.transform, false);
                isCat = false;
            }
            else
            {
                currentPetObj.transform.SetParent(contPetCat.transform, false);
                isCat = true;
            }

            cameraPet.gameObject.SetActive(true);
            UIViewsController.instance.DisplayRenderTexture(cameraPet, rawImageCam);
            petRealistic.PlayVoiceRandomTime(1.0f);
            petRealistic.Animate_Random();
            need3DPet = false;
        }
        else
        {
            Debug.LogError("<loader><pet> - NULL prefab bundle");
        }
    }

    /// <summary>
    /// Destroy is carried out after the current frame, so childCount stays the same and the loop
    /// reaches every child.
    /// </summary>
    private void DestroyOldPet(GameObject obj)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject current = obj.transform.GetChild(i).gameObject;
            if (current != null)
            {
                Destroy(current);
            }
        }
    }

    private void ResetStars()
    {
        feature1.ResetStars();
        feature2.ResetStars();
        feature3.ResetStars();
        feature4.ResetStars();
    }

    /// <summary>
    /// Asks each cover to check its active status again.
    /// </summary>
    public void ResetStatus()
    {
        Debug.LogWarning("<calbenix> - ResetStatus()");
        foreach(UIGridCoverCalbenixPetSelection cover in itemsCalbenix)
        {
            cover.RefreshStatusPet();
        }
    }



    /// <summary>
    /// Stops all three info sources and plays variant N of a clip type from the pet model's sounds,
    /// doing nothing with no model. With several variants it draws again until the name differs
    /// from the last one played; example: with 3 variants and "_2" last, only 1 or 3 can play. With
    /// a single variant the suffix "1" is used.
    /// </summary>
    public void PlaySoundType(string nameType, AudioSource a, int numAudiosType = 1)
    {
        StopAudioTypes();
        if (currentPetObj != null)
        {
            SoundsHandler sounds = currentPetObj.GetComponent<SoundsHandler>();
            //Play name random
            if (numAudiosType > 1)
            {
                string name = "";
                name = GetNameAudioType(name, nameType, numAudiosType);
                // lastAudio is shared by all three types, so the draw repeats only when the same
                // type is pressed twice.
                if(lastAudio != name)
                {
                    a.clip = sounds.GetSound(name);
                    lastAudio = name;
                }
                else
                {
                    do
                    {
                        name = GetNameAudioType(name, nameType, numAudiosType);
                    } while (lastAudio == name);
                    a.clip = sounds.GetSound(name);
                    lastAudio = name;
                }
            }
            else
            {
                a.clip = sounds.GetSound(nameType + "1");
            }
            if (a.clip != null) a.Play();
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper one, hence +1; the incoming name is ignored.
    /// </summary>
    private string GetNameAudioType(string name, string nameType, int numAudiosType)
    {
        int randNum = UnityEngine.Random.Range(1, numAudiosType + 1);
        name = nameType + randNum;
        return name;
    }
    
    /// <summary>
    /// Each info button uses its own AudioSource and the variant count from the selected pet.
    /// </summary>
    public void TouchHeightButton()
    {
        PlaySoundType("pet_info_height_", audioSource1, currentPetSelected.petInfo.infoAudios.numHeight);
    }

    public void TouchWeightButton()
    {
        PlaySoundType("pet_info_weight_", audioSource2, currentPetSelected.petInfo.infoAudios.numWeight);
    }

    public void TouchHealthButton()
    {
        PlaySoundType("pet_info_health_", audioSource3, currentPetSelected.petInfo.infoAudios.numHealth);
    }

    private void StopAudioTypes()
    {
        this.audioSource1.Stop();
        this.audioSource2.Stop();
        this.audioSource3.Stop();
    }

    /// <summary>
    /// An unlocked pet closes both views and flags AR scanning. A locked one opens the activation
    /// window for the first mode in enabledIn, in lowercase, except that ABAS1 becomes "ABAS1P".
    /// </summary>
    public void TouchSeeInAR()
    {
        Debug.Log("<calbenix> - TouchSeeInAR() " + currentPetSelected.actived);
        //Revisar si está desbloqueado
        if (currentPetSelected.actived || currentPetSelected.petInfo.pass)
        {
            needScanPet = true;
            cameraPet.gameObject.SetActive(false);
            uiController.gridShelf.visualReminder.SetNormalImgMask();
            HideShelfView2();
            HideShelfView1();
        }
        else
        {
            needActivedPet = true;
            string enabled = currentPetSelected.petInfo.enabledIn[0].ToString().ToLower();
            if(currentPetSelected.petInfo.enabledIn[0] == ARTELMODE.ABAS1){
                enabled = "ABAS1P";
            }
            uiController.gridShelf.ShowWindowsCodeActivation(enabled, STATUS_LICENSE.NEVER_USED);
            uiController.gridShelf.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.CALBENIX, enabled);
        }
    }
}
