using UnityEngine;

/// <summary>
/// Aims the sibling ParticleTo at the point mirrored through the parent. For example, parent
/// (0,0,0) and this at (1,0,0) gives target (-1,0,0).
/// </summary>
public class LinkParticles : MonoBehaviour {
	private ParticleTo pt;

	// Use this for initialization
	void Start () {
		pt = this.gameObject.GetComponent<ParticleTo> (); 
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = this.transform.parent.position + -(this.transform.position - this.transform.parent.position);
		pt.target = pos;
	}
}
