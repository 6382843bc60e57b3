using UnityEngine;

/// <summary>
/// Hides its object on the first frame, so it stays visible in the editor but is hidden at run
/// time.
/// </summary>
public class AutoHide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
