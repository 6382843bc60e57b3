using UnityEngine;

//This script allows us to refer to an asset inside of an assetBundle
//just by providing a path... this means we can drag it in the 
//scene rather than having to specify it inside the scene.
//
//To use it, simply drag it as a component to an object where we 
//are using an audio clip for.


public class ABAudio: MonoBehaviour
{
    public string path;

    void Start()
    {
        // Without an ABManager the clip set in the scene is kept. An AudioSource must be on this
        // object. The path is read only once, at Start.
        if (ABManager.GetInstance ()) 
        {
            GetComponent<AudioSource>().clip = ABManager.GetInstance().GetAsset<AudioClip>(path);
        }
    }
}
