/*
 * Spins the clouds around Y at a rate tied to the challenge speed and holds them 40 units below
 * the companion.
 */
using UnityEngine;

public class SPI_Clouds : MonoBehaviour {

    float yOffset = 40f;

    void Start () {

    }

    private void FixedUpdate () {
        if (Challenge_LIN_VIS_1_Alphabet_Spiral.instance != null && Challenge_LIN_VIS_1_Alphabet_Spiral.instance.useFixedUpdate) {
            Move ();
        }
    }

    void Update () {
        if (Challenge_LIN_VIS_1_Alphabet_Spiral.instance != null && !Challenge_LIN_VIS_1_Alphabet_Spiral.instance.useFixedUpdate) {
            Move ();
        }
    }

    void Move () {

        if (Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing) {
            // Example: rotateSpeed 1.0 turns the clouds 0.9 degrees per call; outside Playing they
            // drift back 0.1 degrees.
            transform.Rotate (0f, Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed - 0.1f, 0f);
        }
        else {
            transform.Rotate (0f, -0.1f, 0f);
        }

        var actualPos = transform.position;
        actualPos.y = Challenge_LIN_VIS_1_Alphabet_Spiral.instance.companionObject.transform.position.y - yOffset;
        transform.position = actualPos;
    }
}
