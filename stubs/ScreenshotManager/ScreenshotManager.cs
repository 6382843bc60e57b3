// Stand-in for the Screenshot Manager asset's ScreenshotManager.SaveScreenshot: saves the screen (or an area of it) as an image file in an album folder.
using System.IO;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
    /// <summary>
    /// Reads screenArea (the whole screen when empty) and writes it as
    /// persistentDataPath/albumName/fileName.fileType, the album standing for the device's gallery.
    /// </summary>
    public static void SaveScreenshot(string fileName, string albumName = "MyScreenshots", string fileType = "jpg", Rect screenArea = default(Rect))
    {
        if (screenArea.width <= 0 || screenArea.height <= 0)
            screenArea = new Rect(0, 0, Screen.width, Screen.height);

        Texture2D texture = new Texture2D((int)screenArea.width, (int)screenArea.height);
        texture.ReadPixels(screenArea, 0, 0);
        texture.Apply();

        string folder = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, fileName + "." + fileType);
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Debug.Log("Screenshot saved: " + path);
    }
}
