using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Operations built from the cubes while the canvas is shown: each number face (0 to 4 on cube 6,
/// 5 to 9 on cube 7) or symbol face (cube 8: 1 plus, 2 minus, 3 times, 4 divided by, 5 equals)
/// that is tracked is written into the operation, and equals writes its result, worked left to
/// right, e.g. 3 + 4 × 2 = 14. While the canvas is on, tracked markers come here instead of
/// opening their experiences.
/// </summary>
public class NumbersOperationsInCanvas : MonoBehaviour
{
    public Text operationText;

    private string operation = "";
    private int result;
    private char pendingSymbol = '+';
    private bool done;

    void OnEnable()
    {
        PleIQTrackableEventHandler.canvasOperationsActived = true;
    }

    void OnDisable()
    {
        PleIQTrackableEventHandler.canvasOperationsActived = false;
    }

    public void ProcessTracking()
    {
        string found = PleIQDataTrackable.trackableFound;
        char face;
        if (done)
        {
            // After a result the next face starts a new operation.
            operation = "";
            result = 0;
            pendingSymbol = '+';
            done = false;
        }

        if ((Face(PleIQARController.Cube6, found, out face) && face >= '0' && face <= '4') ||
            (Face(PleIQARController.Cube7, found, out face) && face >= '5' && face <= '9'))
        {
            // A number needs a symbol before it, except the first one.
            if (pendingSymbol == ' ') return;
            int n = face - '0';
            switch (pendingSymbol)
            {
                case '+': result += n; break;
                case '-': result -= n; break;
                case '×': result *= n; break;
                case '÷': if (n == 0) return; result /= n; break;
            }
            operation += face;
            pendingSymbol = ' ';
        }
        else if (Face(PleIQARController.Cube8, found, out face) && face >= '1' && face <= '5')
        {
            // A symbol needs a number before it.
            if (pendingSymbol != ' ') return;
            if (face == '5')
            {
                operation += " = " + result;
                done = true;
            }
            else
            {
                pendingSymbol = "+-×÷"[face - '1'];
                operation += " " + pendingSymbol + " ";
            }
        }
        operationText.text = operation;
    }

    /// <summary>
    /// The face of cube that carries the marker named trackable, if any.
    /// </summary>
    static bool Face(RalraRa.WelveLorCube cube, string trackable, out char face)
    {
        face = ' ';
        if (cube == null) return false;
        foreach (var t in cube.trackables)
        {
            if (t.Value == trackable)
            {
                face = t.Key;
                return true;
            }
        }
        return false;
    }
}
