/*
 * Shows "v. " plus the application version in the assigned Text, if set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextVersionApp : MonoBehaviour
{
    public Text text;

    public void Start()
    {
        if(text != null)
        {
            text.text = "v. " + Application.version;
        }
    }
}
