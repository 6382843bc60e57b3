/*
 * Sets the TextMesh character size once, from the length of the text the mesh starts with. After
 * that, every frame it replaces the text with wordEs or wordEn according to
 * WelveLorInfo.instance.LANGUAGE_APP, so a language switch appears on the next frame.
 */
using UnityEngine;

public class TextMeshBestFit : MonoBehaviour
{
    public string wordEs;
    public string wordEn;
    string word;
    // Start is called before the first frame update
    void Start()
    {
        int numCharacters = this.gameObject.GetComponent<TextMesh>().text.Length;
        Debug.Log("NUMBER OF CHARACTERS IS:" + numCharacters);

        // The checks run in sequence and later ones overwrite earlier ones: 6 to 7 characters give
        // 0.8, 8 to 10 give 0.6, and 11 or more give 0.5, while 5 or fewer keep the existing size.
        if (numCharacters > 5)
        {
            this.gameObject.GetComponent<TextMesh>().characterSize = 0.8f;
        }
        if (numCharacters > 7)
        {
            this.gameObject.GetComponent<TextMesh>().characterSize = 0.6f;
        }
        if (numCharacters > 10)
        {
            this.gameObject.GetComponent<TextMesh>().characterSize = 0.5f;
        }
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES"))
        {
            word = wordEs;
        }
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
        {
            word = wordEn;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // If LANGUAGE_APP is neither value, word keeps whatever it last held.
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES"))
        {
            word = wordEs;
        }
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
        {
            word = wordEn;
        }
        GetComponent<TextMesh>().text = word;
    }
}
