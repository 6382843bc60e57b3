/*
 * Handles an activation code typed into three input fields as three dash-separated parts. SetCode
 * fills the fields from a string. IsReadyCodeActivation reads each field's readyPart flag, marks
 * unready fields red, and joins the parts into an upper-case textCode when all three are ready.
 * RefreshStatusBeforeError turns ready fields green again, but only after a check has been
 * attempted.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICodeActivation : MonoBehaviour
{
    public RectTransform rectInputCode;

    public UICodeActivationInputfield part1;
    public UICodeActivationInputfield part2;
    public UICodeActivationInputfield part3;

    [HideInInspector]
    public string textCode;

    /// <summary>
    /// Set by IsReadyCodeActivation and cleared by ResetText; RefreshStatusBeforeError does nothing
    /// while it is false.
    /// </summary>
    bool attempt;



    public void SetCode(string s)
    {
        if (!string.IsNullOrEmpty(s))
        {
            Debug.Log("<deeplink><app> - SetCode() - ["+s+"]");
            // With "AB1-CD2-EF3", the parts go to part1, part2 and part3 in order, and any parts
            // after the second go to part3. A string with no dash fills only part1.
            string[] split = s.Split(new char[] { '-' });
            for(int i=0; i < split.Length; i++)
            {
                if (i == 0)
                    part1.inputField.text = split[i];
                else if (i == 1)
                    part2.inputField.text = split[i];
                else
                    part3.inputField.text = split[i];
            }
        }
    }

    public bool IsReadyCodeActivation()
    {
        attempt = true;

        // Each unready field is marked separately, so every incomplete part turns red at once.
        if (!part1.readyPart) UIViewsController.SetRedInputfield(part1.gameObject);
        if (!part2.readyPart) UIViewsController.SetRedInputfield(part2.gameObject);
        if (!part3.readyPart) UIViewsController.SetRedInputfield(part3.gameObject);

        if (part1.readyPart && part2.readyPart && part3.readyPart)
        {
            // Parts "ab1", "cd2" and "ef3" give textCode "AB1-CD2-EF3".
            textCode = part1.inputField.text + "-" + part2.inputField.text + "-" + part3.inputField.text;

            textCode = textCode.ToUpper();

            Debug.Log("<code><license> CODE: " + textCode);

            return true;
        }
        else
            return false;
    }

    public void RefreshStatusBeforeError()
    {
        if (attempt)
        {
            if (part1.readyPart) UIViewsController.SetGreenInputfield(part1.gameObject);
            if (part2.readyPart) UIViewsController.SetGreenInputfield(part2.gameObject);
            if (part3.readyPart) UIViewsController.SetGreenInputfield(part3.gameObject);
        }
    }

    public void SetAllErrorColor()
    {
        UIViewsController.SetRedInputfield(part1.gameObject);
        UIViewsController.SetRedInputfield(part2.gameObject);
        UIViewsController.SetRedInputfield(part3.gameObject);
    }

    public void SetAllGreyColor()
    {
        UIViewsController.SetGreyInputfield(part1.gameObject);
        UIViewsController.SetGreyInputfield(part2.gameObject);
        UIViewsController.SetGreyInputfield(part3.gameObject);
    }

    /// <summary>
    /// Besides emptying the fields, clears attempt so that RefreshStatusBeforeError stays idle
    /// until the next check.
    /// </summary>
    public void ResetText()
    {
        part1.inputField.text = "";
        part2.inputField.text = "";
        part3.inputField.text = "";

        attempt = false;
        SetAllGreyColor();
    }

    /// <summary>
    /// Runs the check only for its effects, the red marking and textCode; the returned result is
    /// discarded.
    /// </summary>
    public void Done()
    {
        IsReadyCodeActivation();
    }
}
