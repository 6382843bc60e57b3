using UnityEngine;

public class Syllable2D : MonoBehaviour
{
    public Rect calculatedRect;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Logs the text extents every frame.
        Debug.Log(GetComponent<UnityEngine.UI.Text>().cachedTextGenerator.rectExtents);
    }
}
