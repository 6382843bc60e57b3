using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user's content download list: one AssetBundleItemCheckerStandard per bundle of the index,
/// all checked once, then the items the user marks downloaded one at a time. The first download
/// asks for confirmation; the totals of ready items and missing MB are shared with the items.
/// </summary>
public class AssetBundleDownloaderUser : MonoBehaviour
{
	public static AssetBundleDownloaderUser instance;

	public static int currentReadyItems;
	public static float totalSizeContent;
	public static bool oneTime = true;

	public AssetBundleItemCheckerStandard checkerPrefab;
	public GameObject container;
	public GameObject confirmationWindow;

	[HideInInspector]
	public bool confirmationDone;
	[HideInInspector]
	public AssetBundleItemCheckerStandard currentChecker;

	List<AssetBundleItemCheckerStandard> items;
	AssetBundleChecker checker;

	bool busy;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		checker = gameObject.AddComponent<AssetBundleChecker>();
		checker.Init();

		currentReadyItems = 0;
		totalSizeContent = 0;
		items = new List<AssetBundleItemCheckerStandard>();
		foreach (BundleObject bObject in Resources.LoadAll<BundleObject>("_AssetsBundlesIndex"))
		{
			var item = Instantiate(checkerPrefab, container.transform);
			item.Init(bObject, checker);
			items.Add(item);
		}

		StartCoroutine(CheckAll());
	}

	void Update()
	{
		// One job at a time: no download starts while the checks or another download run.
		if (busy)
			return;

		foreach (AssetBundleItemCheckerStandard item in items)
		{
			if (item.markedToDownload)
			{
				StartCoroutine(Download(item));
				break;
			}
		}
	}

	IEnumerator CheckAll()
	{
		busy = true;
		foreach (AssetBundleItemCheckerStandard item in items)
		{
			yield return StartCoroutine(item.Check());
		}
		busy = false;
	}

	IEnumerator Download(AssetBundleItemCheckerStandard item)
	{
		busy = true;
		yield return StartCoroutine(item.Download());
		busy = false;
	}

	public void ShowConfimation()
	{
		confirmationWindow.SetActive(true);
	}

	/// <summary>
	/// The confirmation's accept button: later downloads start without asking.
	/// </summary>
	public void ConfirmDownload()
	{
		confirmationDone = true;
		confirmationWindow.SetActive(false);
		currentChecker.BeginDownload();
	}
}
