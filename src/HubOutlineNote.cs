/*
 * On Start, points the CharacterLook on this object at the scene's ARCamera object, with a fixed
 * delay and velocity.
 */
using UnityEngine;

public class HubOutlineNote : MonoBehaviour {
    void Start()
    {
        var character = transform.GetComponent<CharacterLook>();
        GameObject target = GameObject.Find("ARCamera");

        character.target = target;
        character.delay = 0.5f;
        character.velocity = 0.5f;
    }
}
