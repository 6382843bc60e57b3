using UnityEngine;

/// <summary>
/// Holds the checkmark shown for this level.
/// </summary>
public class ChallengeLevel3c : MonoBehaviour
{
    public AppearVanish2D checkmark;

    // Start is called before the first frame update
    void Start()
    {
        
    }

}
