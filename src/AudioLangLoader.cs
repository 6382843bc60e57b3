/*
 * Loads an AudioClip from Resources into the attached AudioSource at start, with "%lang" in the
 * path replaced by the app language.
 */
using UnityEngine;

public class AudioLangLoader : MonoBehaviour
{
    public string path;

    // Use this for initialization
    void Start()
    {
        Debug.Log("<audiolang> " + gameObject.name);
        string _path = path.Replace("%lang", WelveLorInfo.instance.LANGUAGE_APP);

        GetComponent<AudioSource>().clip = Resources.Load(_path) as AudioClip;
    }
}
