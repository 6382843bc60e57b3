/*
 * Holds only a shadow material assigned in the Inspector; the class has no methods.
 */
using UnityEngine;

public class Companion_Shadow : MonoBehaviour {
    public Material shadow;
}
