using UnityEngine;

/// <summary>
/// Marks whether this list choice is the correct answer.
/// </summary>
public class Option : MonoBehaviour {

    /* Determina si el listbox es respuesta correcta */
    public bool correct;
	
	void Start () {

    }
}
