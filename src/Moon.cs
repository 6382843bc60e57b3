/*
 * Has no members; Moon_Experience adds it to the moon instance.
 */
using UnityEngine;

public class Moon : MonoBehaviour {

}
