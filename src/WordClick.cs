using UnityEngine;

/// <summary>
/// Word tap detector of the story pages (Story keeps one in clicker). Story finds the tapped word
/// itself in LateUpdate (TMP_TextUtilities.FindIntersectingLink, then ClickWord), so no member of
/// this one is read.
/// </summary>
public class WordClick : MonoBehaviour
{
}
