 /*
  * Collects every AudioSource on this object into sounds at Start, for buttons to play.
  */
 using UnityEngine;
 using UnityEngine.UI;

 public class UIButtonsSounds : MonoBehaviour {

    public AudioSource[] sounds;

    void Start() {
        sounds = this.GetComponents<AudioSource>();
    }
 }
