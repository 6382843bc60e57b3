using System.Collections.Generic;
using UnityEngine;

public class TestABCache : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		for (int i = 0; i < Caching.cacheCount; i++)
		{
			Cache cache = Caching.GetCacheAt(i);
			
			string text = cache.path + " :\n";
			var directories = System.IO.Directory.EnumerateDirectories(cache.path);
			foreach (string s in directories)
			{
				List<Hash128> versions = new List<Hash128>();
				// Each folder name is passed as a bundle name. The count logged is how many cached
				// versions it has, for example "-path -> 2".
				Caching.GetCachedVersions(System.IO.Path.GetFileName(s), versions);
				text += "-" + s + " -> " + versions.Count + "\n";
			}

			Debug.Log(text);
		}
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
