/*
 * Adds a TMP_Text reference to DragTarget for drop targets that show text.
 */
using TMPro;
using UnityEngine;

public class DragTextCompletionTarget : DragTarget
{
    public TMP_Text text;
}
