using UnityEngine;

/// <summary>
/// Shows the checkmark when the level ends.
/// </summary>
public class ChallengeLevel4d : MonoBehaviour
{
    public AppearVanish2D checkmark;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Finish()
    {
        checkmark.Activate();
    }
}
