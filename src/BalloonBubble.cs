using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a balloon's audio, icon, word and numeric ID.
/// </summary>
public class BalloonBubble : MonoBehaviour
{
    public AudioSource audio;
    public RawImage icon;
    public Word word;
    public int id;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
