using UnityEngine;
using UnityEngine.UI;
public class AlphaButton : MonoBehaviour
{
    public float AlphaThreshold = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        // Taps on pixels whose alpha is below the threshold pass through the button. Unity
        // requires the sprite texture to be readable for this to work.
        GetComponent<Image>().alphaHitTestMinimumThreshold = AlphaThreshold;
    }

}
