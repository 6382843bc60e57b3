using UnityEngine;

public class PlayClick : MonoBehaviour
{

    public AudioSource audioSource;

    /// <summary>
    /// Only fires when this object has a collider that can take the mouse or a touch.
    /// </summary>
    void OnMouseDown()
    {
        audioSource.Play();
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
