// The tracing challenges (Challenge_C2: capitals, small letters, numbers, shapes), played from their cards as a child traces
// them (a stroke off the path first, then each stroke followed) to their completed screen and back to Main.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedTracingTests
{
    /// <summary>
    /// A child's tracing on Challenge_C2's draw canvases (each reads the mouse): a stroke started on the guide and dragged away
    /// from the item, then each item's strokes followed point by point with the pointer held, on the canvas that takes a
    /// stroke (the two-digit numbers' second canvas once the first is done); another stroke off the path wherever `again` says.
    /// </summary>
    public static Action Trace(Func<bool> again = null)
    {
        bool wrong = false, missing = false;
        int step = -1;
        Challenge_C2_Draw canvas = null;
        return () =>
        {
            var ready = Object.FindObjectsOfType<Challenge_C2_Draw>().Where(d => (bool)Get(d, "started") && d.draw_enabled && !d.completedDraw &&
                !(bool)Get(d, "playing_sample") && !(bool)Get(d, "play_all_sample") && (float)Get(d, "acc_time") <= 0 && Get(d, "points") != null).ToArray();
            if (canvas != null && !ready.Contains(canvas)) canvas = null;
            canvas ??= ready.FirstOrDefault();
            if (canvas == null)
            {
                Input.SetMouseButton(0, false);
                step = -1;
                missing = false;
                return;
            }
            var strokes = (Vector2[][])Get(canvas, "points");
            var stroke = strokes[Mathf.Min((int)Get(canvas, "s_i"), strokes.Length - 1)];
            var area = (Rect)Get(canvas, "screen_rec");
            float ax = (float)Get(canvas, "ax"), ay = (float)Get(canvas, "ay");
            Vector3 OnScreen(Vector2 p) => new Vector3(p.x / ax * area.width + area.x, p.y / ay * area.height + area.y, 0);
            int along = step++ - 1;
            if (along < 0) Input.SetMousePosition(OnScreen(stroke[0]));
            Input.SetMouseButton(0, along >= 0 && along < (stroke.Length - 1) * 5);
            if (along < 0 || along >= (stroke.Length - 1) * 5)
            {
                if (along >= 0) { canvas = null; step = -1; missing = false; }
                return;
            }
            // The pointer goes down on the guide; a missed stroke then goes away from the stroke's end and is let go.
            if (along == 0 && (!wrong || again?.Invoke() == true)) wrong = missing = true;
            if (missing)
            {
                var away = stroke[0] + (stroke[0] - stroke[stroke.Length - 1]).normalized * 0.5f;
                Input.SetMousePosition(OnScreen(Vector2.Lerp(stroke[0], away, along / 5f)));
                if (along == 5) step = (stroke.Length - 1) * 5 + 1;
                return;
            }
            Input.SetMousePosition(OnScreen(Vector2.Lerp(stroke[along / 5], stroke[along / 5 + 1], (along % 5 + 1) / 5f)));
        };
    }

    // The small letters, the numbers (the last two levels two digits on two canvases) and the shapes, each through its four
    // levels (the small letters' last one spelling the characters' names). The second numbers play the same 0-20 here, whose
    // answers go to the first numbers' cards (UAC_WNT<n>), none of its own (UAC_WNT2_90 ...): it posts no attempt.
    [Fact]
    public void TheLettersNumbersAndShapesPlayToTheirEnd()
    {
        Play.FreshDevice("tracing");
        Play.ParentInMain();
        foreach (var slug in new[] { "KIN_LIN_2_Lowercase", "KIN_MAT_1_Numbers", "KIN_MAT_2_Shapes" })
            Play.ToTheEnd(slug, Trace());
        Play.ToTheEnd("KIN_MAT_2_Numbers", Trace(), posts: false);

        // In Spanish the consonants' level holds Ñ (traced on its NN pattern): the child misses the stroke that would fill the
        // bar until Ñ has come up.
        Play.FreshDevice("tracing-es");
        Play.ParentInMain("ES");
        bool enye = false;
        var trace = Trace(() => !enye && Object.FindObjectOfType<Challenge_C2_Level_2>() != null && Challenge_C2.level.wins == Challenge_C2.level.timesToWin - 1 &&
            Object.FindObjectOfType<Challenge_C2_Level_2>().currentLetter != "Ñ");
        Play.ToTheEnd("KIN_LIN_2_Lowercase", () =>
        {
            enye |= Object.FindObjectOfType<Challenge_C2_Level_2>()?.currentLetter == "NN";
            trace();
        });
        Assert.True(enye);
    }
}
