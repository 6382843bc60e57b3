/*
 * Holds container references and a ground line; its Start and Update do nothing.
 */
using UnityEngine;

namespace NAT_KIN_1_Recycle {
public class ContainerSet : MonoBehaviour {
	public Container[]		containers;
	public GameObject		ground_line;

	void Start () {
		
	}
	
	void Update () {
		
	}
}
}
