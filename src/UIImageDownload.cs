using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Shows a remote image (cover, logo, tutorial page, marker) in imageView. A file already in the
/// local image cache is shown from there; otherwise it is downloaded, saved to the cache under
/// fileName and shown. onDoneLoad receives whether a picture was set.
/// </summary>
public class UIImageDownload : MonoBehaviour
{
    public Image imageView;

    [HideInInspector]
    public bool done = true;

    public Action<bool> onDoneLoad;

    private const string FOLDER_CACHE = "imgs";
    private const float FADE_TIME = 0.3f;

    private Coroutine loading;

    /// <summary>
    /// preserveAspect keeps the picture's proportions in imageView. forceDownload skips the cached
    /// copy and refreshes it. hideUntilLoaded hides imageView while the picture is on its way.
    /// setNativeSize gives imageView the picture's size. fadeIn fades the new picture in.
    /// </summary>
    public void LoadImgByUrl(string url, string fileName, bool preserveAspect = false, bool forceDownload = false,
        bool hideUntilLoaded = false, bool setNativeSize = false, bool fadeIn = false)
    {
        if (imageView == null)
        {
            imageView = GetComponent<Image>();
        }

        if (loading != null)
        {
            StopCoroutine(loading);
        }
        done = false;
        imageView.preserveAspect = preserveAspect;
        if (hideUntilLoaded)
        {
            imageView.enabled = false;
        }

        if (!forceDownload && FileInCache(fileName))
        {
            Finish(GetSpriteFromFile(fileName), setNativeSize, fadeIn);
        }
        else
        {
            loading = StartCoroutine(Download(url, fileName, setNativeSize, fadeIn));
        }
    }

    IEnumerator Download(string url, string fileName, bool setNativeSize, bool fadeIn)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();

        Sprite sprite = null;
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("<img> - Download error " + url + " " + www.error);
            // A cached copy, when there is one, is still better than nothing.
            if (FileInCache(fileName))
            {
                sprite = GetSpriteFromFile(fileName);
            }
        }
        else
        {
            byte[] data = www.downloadHandler.data;
            Directory.CreateDirectory(GetPathCache());
            File.WriteAllBytes(GetPathFile(fileName), data);
            sprite = CreateSprite(data, fileName);
        }

        loading = null;
        Finish(sprite, setNativeSize, fadeIn);
    }

    void Finish(Sprite sprite, bool setNativeSize, bool fadeIn)
    {
        if (sprite != null)
        {
            imageView.sprite = sprite;
            imageView.enabled = true;
            if (setNativeSize)
            {
                imageView.SetNativeSize();
            }
            if (fadeIn && gameObject.activeInHierarchy)
            {
                StartCoroutine(FadeIn());
            }
        }

        done = true;
        if (onDoneLoad != null)
        {
            onDoneLoad(sprite != null);
        }
    }

    IEnumerator FadeIn()
    {
        Color c = imageView.color;
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime / FADE_TIME;
            c.a = Mathf.Clamp01(t);
            imageView.color = c;
            yield return null;
        }
    }

    public bool FileInCache(string fileName)
    {
        return File.Exists(GetPathFile(fileName));
    }

    /// <summary>
    /// Reads the cached file only, so it also works on an instance made with new.
    /// </summary>
    public Sprite GetSpriteFromFile(string fileName)
    {
        string path = GetPathFile(fileName);
        if (!File.Exists(path))
        {
            return null;
        }
        return CreateSprite(File.ReadAllBytes(path), fileName);
    }

    public void CleanImage()
    {
        if (imageView == null)
        {
            imageView = GetComponent<Image>();
        }
        imageView.sprite = null;
    }

    static Sprite CreateSprite(byte[] data, string fileName)
    {
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(data))
        {
            return null;
        }
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprite.name = fileName;
        return sprite;
    }

    static string GetPathCache()
    {
        return Path.Combine(Application.persistentDataPath, FOLDER_CACHE);
    }

    static string GetPathFile(string fileName)
    {
        return Path.Combine(GetPathCache(), fileName);
    }
}
