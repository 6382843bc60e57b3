using UnityEngine;

/// <summary>
/// Option of the trial sign-up window, referenced by UIWindowsTrialData; it carries no behaviour
/// of its own.
/// </summary>
public class UIOptionTrialMode : MonoBehaviour
{
}
