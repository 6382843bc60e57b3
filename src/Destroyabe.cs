/*
 * Lets other code or UI events destroy the object carrying it.
 */
using UnityEngine;

public class Destroyabe : MonoBehaviour {

    public void DestroyPlease (){
        Destroy(gameObject);
    }
}
