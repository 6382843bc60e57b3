using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABDownloader : MonoBehaviour
{
	public AssetBundleItemChecker checkerPrefab;
	public GameObject container;

	BundleObject[] allAssetBundles;

	List<AssetBundleItemChecker> items;
	AssetBundleChecker checker;

	bool busy;

	// Start is called before the first frame update
	void Start()
	{
		checker = gameObject.AddComponent<AssetBundleChecker>();
        checker.Init();

        items = new List<AssetBundleItemChecker>();

		allAssetBundles = Resources.LoadAll<BundleObject>("_AssetsBundlesIndex");
		foreach (BundleObject bObject in allAssetBundles)
		{
			var item = Instantiate(checkerPrefab, container.transform);
			item.Init(bObject, checker);
			items.Add(item);
		}

		StartCoroutine(CheckAll());
	}

	// Update is called once per frame
	void Update()
	{
		// busy makes work run one job at a time. No download starts while the first checks or
		// another download are running.
		if (busy)
			return;

		foreach (AssetBundleItemChecker item in items)
		{
			if (item.markedToDownload)
			{
				StartCoroutine(Download(item));
				// At most one marked item starts per frame. The rest wait until busy clears.
				break;
			}
		}
	}

	IEnumerator CheckAll()
	{
		busy = true;
		foreach (AssetBundleItemChecker item in items)
		{
			// Checks run one after another. They share one AssetBundleChecker, and each result is read
			// right after its own test.
			yield return StartCoroutine(item.Check());
		}
		busy = false;
	}

	IEnumerator Download(AssetBundleItemChecker item)
	{
		busy = true;
		yield return StartCoroutine(item.Download());

		busy = false;
	}
}
