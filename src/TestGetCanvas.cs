/*
 * Registers this object's Canvas as the challenge test canvas, hides the controller's UI and marks
 * the challenge finished.
 */
using UnityEngine;

public class TestGetCanvas : MonoBehaviour
{

    private void Start() {
        Challenge.canvasTestModule = gameObject.GetComponent<Canvas>();

        ChallengeController.instance.HideUICanvas();
        ChallengeController.instance.finishChallenge = true;
    }
}
