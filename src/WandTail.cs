using UnityEngine;

/// <summary>
/// Marker component: MagicHat only reacts to colliders that carry it.
/// </summary>
public class WandTail : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
