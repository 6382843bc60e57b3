/*
 * Forwards each Click call to the callback stored in onclick.
 */
using UnityEngine;

public class StoryHLRect : MonoBehaviour {
    public System.Action onclick;

    public void Click () {
        onclick();
    }

    void Start () {}
    void Update () {}
}
