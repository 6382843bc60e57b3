using UnityEngine;
using UnityEngine.UI;

public class TextCanvas : MonoBehaviour
{
    public static Text text;
    // Start is called before the first frame update
    void Start()
    {
        // Static, so all instances share the first scene object named "Text".
        text = GameObject.Find("Text").GetComponent<Text>();
    }

    public void setText(string st)
    {
        text.text = st;
    }
}
