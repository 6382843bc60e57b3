using UnityEngine;

public class GusSpeakTest : MonoBehaviour
{
    public Companion_Gus gus;
    public AudioClip clip;

    void OnGUI()
    {
        // Each press passes the Inspector clip to gus. The button sits at x 10, y 70.
        if (GUI.Button(new Rect(10, 70, 50, 30), "Speak"))
        {
            gus.AnimateTalkWithSound(clip);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
