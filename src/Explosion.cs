using UnityEngine;

public class Explosion : MonoBehaviour {
    [SerializeField]
    public float remtime = 4f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The object is destroyed once remtime seconds have passed from its start.
        remtime -= Time.deltaTime;
        if (remtime <= 0)
        {
            Destroy(this.gameObject);
        }
	}
}
