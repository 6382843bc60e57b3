/*
 * Drives one list row for a bundle. Check runs the shared checker's test, then shows a checkmark
 * if the bundle is cached or a download button if not. OnDownloadClick only raises
 * markedToDownload; ABDownloader's Update polls that flag and runs Download, which downloads
 * through the checker and then checks the bundle again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AssetBundleItemChecker : MonoBehaviour
{
	public GameObject spinner;
	public GameObject checkmark;
	public Text titleText;

	public Text progressText;
	public GameObject downloadButton;

	BundleObject bundle;

	AssetBundleChecker checker;

	[HideInInspector]
	public bool markedToDownload;
	bool downloading;

	// Start is called before the first frame update
	void Start()
	{
		spinner.SetActive(true);
		progressText.gameObject.SetActive(false);
		downloadButton.SetActive(false);
		checkmark.SetActive(false);
	}

	public void Init(BundleObject bundle, AssetBundleChecker checker)
	{
		this.checker = checker;
		this.bundle = bundle;
		titleText.text = bundle.name;
	}

	public IEnumerator Check()
	{
		checkmark.SetActive(false);
		spinner.SetActive(true);
		progressText.gameObject.SetActive(false);
		downloadButton.SetActive(false);

		yield return StartCoroutine(checker.TestBundle(bundle));

		spinner.SetActive(false);
		// isCached belongs to the shared checker, so it is read straight after this row's own test
		// finishes.
		if(checker.isCached)
		{
			checkmark.SetActive(true);
		}
		else
		{
			downloadButton.SetActive(true);
		}
	}

	public void OnDownloadClick()
	{
		checkmark.SetActive(false);
		spinner.SetActive(true);
		progressText.gameObject.SetActive(true);
		progressText.text = "0%";
		downloadButton.SetActive(false);

		markedToDownload = true;
	}

	public IEnumerator Download()
	{
		// Cleared first so the polling loop does not start this bundle a second time.
		markedToDownload = false;
		downloading = true;

		yield return StartCoroutine(checker.DownloadBundle(bundle));

		downloading = false;
		progressText.gameObject.SetActive(false);


		yield return StartCoroutine(Check());
	}

	// Update is called once per frame
	void Update()
	{
		if(downloading)
		{
			if (checker.currentRequest != null)
			{
				// Adds the current request's share to the overall progress and truncates the
				// result: progress 0.5, downloadProgress 0.4 and factor 0.25 give 60%.
				progressText.text = (int)((checker.progress + checker.currentRequest.downloadProgress * checker.smallProgressFactor) * 100) + "%";
			}
		}
	}
}
