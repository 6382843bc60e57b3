using UnityEngine;

public class layerDot : MonoBehaviour
{
    public Transform newPosition;
    private Transform currentPosition;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        currentPosition = this.gameObject.GetComponent<Transform>();
        Vector3 keep = newPosition.position;
        currentPosition.position = keep;
    }
}
