using System.Collections;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The TV marker's experience: a TV set (the "tv" experience prefab) placed on the marker, whose
/// video is its intro. When the object also loads an experience, the intro plays to its end first.
/// </summary>
public class ExperienceTV : Experience
{
    private VideoPlayer videoPlayer;

    public void Create(GameObject obj, WelveLorGeneration gen)
    {
        GameObject tv = Instantiate(GetExperiencePrefab("tv"));
        SetParent(tv, obj, false);
        videoPlayer = tv.GetComponentInChildren<VideoPlayer>();
    }

    public IEnumerator PlayIntro()
    {
        if (videoPlayer == null)
            yield break;
        videoPlayer.Play();
        // Waits a frame so the player reports playing, then for the video's end.
        yield return null;
        while (videoPlayer.isPlaying)
            yield return null;
    }
}
