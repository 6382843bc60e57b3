using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Vuforia;
using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// List entry for one activity: it holds either a bundle or a list of images, checks whether they
/// are on the device, shows the status and downloads what is missing.
/// </summary>
public class AssetBundleItemCheckerStandard : MonoBehaviour
{
    internal BundleObject bundle;
    internal List<ImageItem> imageItems;
    AssetBundleChecker checker;

    [Header("UI - Images")]
    public Image backgroundActivity;//for change colour intelligence
    public Image logoActivity;//for change logo of activity
    public Image logoInte;//for change logo of intelligence

    [Header("UI - Text")]
    public Text textTitle;//for change name of activity
    public Text textSize;//for change sieze of containner

    [Header("UI - Objects")]
    public Image backgroundStatus;//red or dark colour in background of "lable" desing
    public GameObject loader;//for ready or processing item
    public GameObject arrowDownload;//for ready or processing item
    public GameObject checkmarkDone;//for ready operation

    [Header("UI - Colours")]
    public Color greenDone;//colour for ready item
    public Color alert;//need download colour

    [Header("UI - Bar Progress")]
    public Image progressBar;
    public GameObject bar;

    bool firstTime = true;
    bool downloading = false;//if "true" downloading any image
    float valueProgress;//to save value of displayed progress

    bool needRefresh = false;//for create and destroy objects
    bool hided = false;
    RectTransform rect;

    private float downloadSize = 0;//this variable is needed to be able to capture the absolute value of the downloadSize because it decrements when downloading, so we refresh it every time we execute Check
    internal struct ImageItem
    {
        public string url;
        public string fileName;
        public ulong weight;

        public ImageItem(string url, string fileName)
        {
            // Every image counts as a fixed 140 KB (143360 bytes), whatever its real size, for the
            // size label and the storage check.
            this.weight = 140 * 1024;//this is 140kb base.
            this.url = url;
            this.fileName = fileName;
        }
    }
    public enum ITEM_STATUS { READY, PROCESSING, NEED_DOWNLOAD };
    [HideInInspector]
    public ITEM_STATUS status;//status of a item.
    [HideInInspector]
    public bool markedToDownload = false;

    int downloadedImages;

    private void ResetProgress()
    {
        progressBar.fillAmount = 0;
    }

    void Update()
    {
        if (downloading)
        {
            if (bundle != null)
            {
                if (checker.currentRequest != null)
                {
                    // Adds the live fraction of the current request, scaled by
                    // smallProgressFactor, to the progress already reached in the checker.
                    valueProgress = checker.progress + checker.currentRequest.downloadProgress * checker.smallProgressFactor;
                    progressBar.fillAmount = valueProgress;
                }
            }
            else
            {
                // Counts both fetched and already present images, e.g. 3 of 4 done gives 0.75.
                valueProgress = ((float)downloadedImages / imageItems.Count);
                progressBar.fillAmount = valueProgress;
            }
        }

        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        if (rect.IsVisibleFrom())
        {
            if (hided)
            {
                needRefresh = true;
            }
            else
            {
                if (firstTime)
                {
                    /**
                     * Vuforia's bug is that if the first time the feed is loaded all the objects are loaded very slowly (rhythm 1f/s) so you need to display the objects in the first time feed is loaded.
                     */
                     ShowElements(true);
                     firstTime = false;
                }
            }
        }
        else
        {
            if (!hided)
            {
                needRefresh = true;
            }
        }

        // needRefresh is only raised when visibility and hided disagree, so the elements are
        // switched once per change and not every frame.
        if (needRefresh)
        {
            needRefresh = false;

            /**
             * This function is to hide the elements of the image when it is seen so that the materials are not loaded or do not load poorly sometimes.
             */
            Hide(hided);
        }
    }

    /// <summary>
    /// Shows or hides the activity logo and title depending on whether the item is visible in the feed.
    /// </summary>
    /// <param name="h"></param>
    void Hide(bool h)//hide all the minimum necessary elements so as not to consume more materials when the item is not displayed on the feed, since we work with a lot of materials.
    {
        ShowElements(h);

        // Hide is always called with the current hided value, so the call shows the elements when
        // they were hidden and hides them when they were shown, and this line keeps the flag in
        // step.
        hided = !hided;
    }

    void ShowElements(bool h)
    {
        logoActivity.gameObject.SetActive(h);
        textTitle.gameObject.SetActive(h);
    }

    public void Init(BundleObject bundle, AssetBundleChecker checker)
    {
        this.checker = checker;
        this.bundle = bundle;
    }

    /// <summary>
    /// This function checks if images or assets exist locally
    /// </summary>
    public virtual IEnumerator Check()//to check if exist or not one assetbundle
    {
        checkmarkDone.SetActive(false);//hide checker icon.
        backgroundStatus.color = Color.white;
        loader.SetActive(true);//show loader while check.

        bool isCached = false;
        ulong totalSize = 0;

        if (bundle != null)
        {
            // A bundle is checked by the checker; without a bundle the image list is used and must
            // be set.
            yield return StartCoroutine(checker.TestBundle(bundle));
            isCached = checker.isCached;
            totalSize = checker.totalSize;
        }
        else
        {
            // This folder must match the one Download writes to, or saved images would never count
            // as cached.
            string pathFolder = Application.persistentDataPath + "/Resources/";
            isCached = true;
            foreach (ImageItem img in imageItems)
            {
                if (!System.IO.File.Exists(pathFolder + img.fileName))
                {
                    isCached = false;
                    totalSize += img.weight;
                }
            }
        }
        // Kept apart from totalSize so BeginDownload can check free space against the last
        // measured missing size.
        downloadSize = totalSize;
        loader.SetActive(false);//close loader

        if (isCached == true)//if es true is already set.
        {
            SetCheckmarkDone();
            // Each Check adds to these shared totals, including the Check that ends Download.
            AssetBundleDownloaderUser.currentReadyItems++;
        }
        else//If not cached, it should be downloaded
        {
            // 1048576 is 1024*1024, e.g. three missing images: 430080 bytes gives "0.4 MB".
            textSize.text = (totalSize / 1048576.0).ToString("0.#") + " MB";//format MB
            AssetBundleDownloaderUser.totalSizeContent += (float)(totalSize / 1048576.0);//show in MB
            SetNeedDownload();
        }
    }

    /// <summary>
    /// Downloads an image or asset (caller function)
    /// </summary>
    public void TouchButtonStatus()
    {
        switch (status)
        {
            // Taps on a ready or busy item are ignored, so a download cannot be started twice.
            case ITEM_STATUS.READY: break;
            case ITEM_STATUS.PROCESSING: break;
            case ITEM_STATUS.NEED_DOWNLOAD: OnDownloadClick(); break;
        }
    }

    public void OnDownloadClick()
    {
        if (AssetBundleDownloaderUser.instance.confirmationDone)
        {
            BeginDownload();
        }
        else
        {
            // The confirmation dialog keeps this item so it can start the download after the user
            // agrees.
            AssetBundleDownloaderUser.instance.currentChecker = this;
            AssetBundleDownloaderUser.instance.ShowConfimation();
        }

    }

    public void BeginDownload()
    {
        // Without enough space the item stays in NEED_DOWNLOAD.
        if (DataController.instance.StorageCheckAvailableSpace((float)(downloadSize / 1048576.0), true) == false)
        {
            return;
        }
        AssetBundleDownloaderUser.oneTime = false;
        SetProcessing();
        ResetProgress();
        bar.SetActive(true);
        // This only marks the item; Download clears the mark as it starts.
        markedToDownload = true;
    }
    /// <summary>
    /// Downloads an image or asset (callee function)
    /// </summary>
    public virtual IEnumerator Download()
    {
        markedToDownload = false;
        downloading = true;
        downloadedImages = 0;
        if (bundle != null)
        {
            yield return StartCoroutine(checker.DownloadBundle(bundle));
        }
        else
        {
            string pathFolder = Application.persistentDataPath + "/Resources/";
            // Created before the loop so SaveToDisk has a folder to write to.
            if (System.IO.Directory.Exists(pathFolder) == false)
            {
                System.IO.Directory.CreateDirectory(pathFolder);
            }
            foreach (ImageItem item in imageItems)
            {
                if (System.IO.File.Exists(pathFolder + item.fileName) == false)
                {
                    using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(item.url))
                    {
                        yield return uwr.SendWebRequest();
                        // A failed image is skipped and not counted, so the Check at the end finds
                        // it missing and sets NEED_DOWNLOAD again.
                        if (uwr.isNetworkError || uwr.isHttpError)
                        {
                            Debug.LogError(uwr.error + "[" + item.url + "]");
                            checker.downloadError = true;
                        }
                        else
                        {
                            // Saved as PNG whatever format the server sent.
                            Texture2D texture = DownloadHandlerTexture.GetContent(uwr);
                            byte[] results = texture.EncodeToPNG();
                            Destroy(texture);
                            DataController.instance.SaveToDisk(pathFolder + item.fileName, results);
                            downloadedImages++;
                        }
                    }
                }
                else
                {
                    // Images already on disk count too, so the bar can reach 1.
                    downloadedImages++;
                }
            }
        }
        // Cleared before Check so Update stops overwriting the bar.
        downloading = false;
        yield return StartCoroutine(Check());//after download a reserver check and set status
    }
    public void SetNeedDownload()
    {
        status = ITEM_STATUS.NEED_DOWNLOAD;
        arrowDownload.SetActive(true);
        textSize.gameObject.SetActive(true);
        loader.SetActive(false);
        checkmarkDone.SetActive(false);
        logoInte.gameObject.SetActive(false);
        bar.SetActive(false);
        backgroundStatus.color = alert;
    }
    public void SetCheckmarkDone()
    {
        status = ITEM_STATUS.READY;
        checkmarkDone.SetActive(true);
        arrowDownload.SetActive(false);
        textSize.gameObject.SetActive(false);
        loader.SetActive(false);
        logoInte.gameObject.SetActive(false);
        bar.SetActive(false);
        backgroundStatus.color = greenDone;
    }
    public void SetProcessing()
    {
        status = ITEM_STATUS.PROCESSING;
        loader.SetActive(true);
        arrowDownload.SetActive(false);
        textSize.gameObject.SetActive(false);
        checkmarkDone.SetActive(false);
        logoInte.gameObject.SetActive(false);
        backgroundStatus.color = Color.white;
    }
    public void SetTextTitle(string id)
    {
        textTitle.text = DataController.instance.GetTextUI(id);

        //this is to introduce the size of font fijo in activities since the entire app has a resize of the screen..
        UIViewsController.instance.ReviewSizeDevice();
        if (WelveLorInfo.IsTablet(DataController.instance.width))
        {

            // Tablets use a fixed title size instead of the app-wide screen resize.
            textTitle.fontSize = 10;
        }

    }
    public void SetLogoAndColorItem(string img, string keyInte)
    {
        Sprite logoRes;

        backgroundActivity.color = WelveLorInfo.GetColorIntelligences(keyInte);
        logoRes = Resources.Load<Sprite>("Images/Logos Activities/" + img);
        // If no logo is found by that name, the current sprite stays.
        if (logoRes != null)
        {
            logoActivity.sprite = logoRes;
        }
        logoInte.sprite = WelveLorInfo.instance.GetIconIntelligenceBySlug(keyInte);
    }

    /// <summary>
    /// Image-list variant of Init; bundle stays null, so Check and Download take the image path.
    /// </summary>
    internal void Init(List<ImageItem> imageItems, AssetBundleChecker checker)
    {
        this.imageItems = imageItems;
        this.checker = checker;
    }
}
