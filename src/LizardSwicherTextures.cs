/*
 * Holds two inspector-filled texture arrays that Lizard reads in parallel with a single random
 * index.
 */
using UnityEngine;

public class LizardSwicherTextures : MonoBehaviour {
    public Texture2D[] texturesBody;
    public Texture2D[] texturesEyes;
}
