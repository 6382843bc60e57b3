/*
 * Makes a model face part tappable by giving it a box collider and forwarding mouse-down to the
 * face-parts challenge.
 */
using UnityEngine;

public class LVFP_FacePart : MonoBehaviour
{
	//=======================================================================================
    void Start()
    {
        // The collider is added at runtime, so the model needs none of its own; each part gets a
        // 0.1-unit cube.
        BoxCollider bc = gameObject.AddComponent<BoxCollider>();
        string partName = transform.name;

		// Hair gets a larger BoxCollider
		if (partName == "hair")
		{
			bc.size = new Vector3(0.5f, 0.15f, 0.1f);
		}
		else
		{
			bc.size = Vector3.one * 0.1f;
		}
    }
	//=======================================================================================
    void OnMouseDown()
    {
        // Passes its own transform; the challenge matches it by GameObject name.
        Challenge_LIN_VIS_Face_Parts_1.instance.CheckFacePart(transform);
    }
}
