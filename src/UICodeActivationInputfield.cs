/*
 * Handles one segment of the activation code. On each edit it strips spaces and treats exactly
 * three characters as a complete part. A complete part turns green and moves focus to the next
 * field (I1 to part2, I2 to part3); any other length turns grey. The parent is then asked to
 * refresh colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICodeActivationInputfield : MonoBehaviour
{
    public UICodeActivation uICodeActivation;

    public InputField inputField;
    public INPUT_CODE_POS inputPosition;

    public bool readyPart;

    public void ChangeValueInputField()
    {
        // Spaces are removed before the length test, so "A B C" becomes "ABC" and counts as
        // complete.
        inputField.text = inputField.text.Replace(" ", "");

        if (inputField.text.Length == 3)
        {
            readyPart = true;
            UIViewsController.SetGreenInputfield(gameObject);
            // A completed third field has no next field, so focus stays where it is.
            if (inputPosition.Equals(INPUT_CODE_POS.I1))
            {
                uICodeActivation.part2.inputField.Select();
                uICodeActivation.part2.inputField.ActivateInputField();
            }
            else if (inputPosition.Equals(INPUT_CODE_POS.I2))
            {
                uICodeActivation.part3.inputField.Select();
                uICodeActivation.part3.inputField.ActivateInputField();
            }
        }
        else
        {
            readyPart = false;
            UIViewsController.SetGreyInputfield(gameObject);
        }

        uICodeActivation.RefreshStatusBeforeError();
    }
}
