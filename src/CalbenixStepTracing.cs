/*
 * Plays back a stroke pattern one group at a time on the DynamicFreeTracing canvas. InitDrawing
 * loads the pattern and resets the stroke cursor. MakeTemplate draws the next group in
 * templateColor as a guide. NextStroke pushes a PenDrawingState that animates that same group and
 * then moves the cursor past it. The state plays the noise clip during each stroke, and it pops
 * itself and calls onStrokeAnimationFinish when the group is done. Call InitDrawing first, then
 * MakeTemplate followed by NextStroke for each group.
 */
using UnityEngine;

public class CalbenixStepTracing : DynamicFreeTracing {
    public RectTransform pencilRT;
    public RectTransform eraserRT;
    public Color32 templateColor;
    public float fixedDuration = 2;
    public System.Action onStrokeAnimationFinish;

    int strokeIndex = 0;
    int strokeCount = 0;

    public AudioSource noise;

    protected override void Start() {
        base.Start();
    }
    #region DRAWING

    public void MakeTemplate(int count, bool eraser, float thickness) {

        if (eraser) {
            drawingCanvas.pen_color = Color.white;
            exampleHand = eraserRT;
        } else {
            drawingCanvas.pen_color = Color.black;
            exampleHand = pencilRT;
        }

        // The current drawing is pasted only after at least one group has been animated, which is
        // when strokeIndex is past 0.
        if (strokeIndex > 0) PasteDrawing();
        // The pen size is the canvas size scaled by penThickness and thickness, then truncated.
        // For example, a width of 1000 with 0.02 and 1.5 gives 30 pixels.
        drawingCanvas.pen = new DPen((int)(canvasWidth * penThickness * thickness), (int)(canvasHeight * penThickness * thickness), 1);
        strokeCount = count;

        // In eraser mode no template is drawn; only the pen and hand are switched.
        if (!eraser) {
            drawingCanvas.pen_color = templateColor;

            // This traces strokes strokeIndex through strokeIndex+count-1. MakeTemplate does not
            // advance strokeIndex, so the following NextStroke animates exactly these strokes.
            for (int i = 0; i < strokeCount; i++) {
                drawingCanvas.BeginStrokeF(pattern[strokeIndex + i][0]);
                for (int j = 1; j < pattern[strokeIndex + i].Length; j++) {
                    drawingCanvas.NextStrokeF(pattern[strokeIndex + i][j]);
                }
            }
            PasteDrawing();
            drawingCanvas.pen_color = Color.black;
        }
    }

    class PenDrawingState : StrokeExampleState {
        int strokeCount;
        int si;

        public PenDrawingState(DynamicFreeTracing d, int strokeIndex, int strokeCount) : base(d, strokeIndex) {
            si = strokeIndex;
            float vel = 0;
            for (int i = 0; i < strokeCount; i++) {
                for (int j = 0; j < dynamic.pattern[strokeIndex + i].Length - 1; j++) {
                    vel += (dynamic.pattern[strokeIndex + i][j + 1] - dynamic.pattern[strokeIndex + i][j]).magnitude;
                }
            }
            // The speed is the total polyline length of the group divided by fixedDuration, so the
            // whole group takes that long. For example, strokes of length 300 and 100 with
            // fixedDuration 2 give 200 units per second.
            dynamic.animationVel = vel / (dynamic as CalbenixStepTracing).fixedDuration;
            this.strokeCount = strokeCount;
        }

        public override void Start() {
            base.Start();
            (dynamic as CalbenixStepTracing).noise.PlayDelayed(0.05f);
        }

        protected override void OnStrokeFinish() {
            (dynamic as CalbenixStepTracing).noise.Stop();
            strokeCount--;
            // The counter is decremented once per finished stroke. When it reaches 0 the group is
            // done; otherwise the state restarts on the next stroke index.
            if (strokeCount == 0) {
                (dynamic as CalbenixStepTracing).stateMachine.PopState();
                (dynamic as CalbenixStepTracing).onStrokeAnimationFinish();
            } else {
                si++;
                Restart(si);
                (dynamic as CalbenixStepTracing).noise.PlayDelayed(0.05f);
            }
        }

        public override void Update() {
            base.Update();
        }
    }

    public void NextStroke() {
        stateMachine.PushState(new PenDrawingState(this, strokeIndex, strokeCount));
        // The cursor moves to the next group, so the next MakeTemplate and NextStroke use the
        // following strokes.
        strokeIndex += strokeCount;
    }

    public void RepeatStroke() {
        ClearOver();
        // After NextStroke, strokeIndex points past the last group, so subtracting strokeCount
        // replays that group. This relies on NextStroke having been called at least once.
        stateMachine.PushState(new PenDrawingState(this, strokeIndex - strokeCount, strokeCount));
    }

    public void InitDrawing(Vector2[][] pattern) {
        strokeIndex = 0;

        stateMachine.Clear();
        this.pattern = pattern;
        Clear();
        // The first point of the first stroke seeds lastStrokePoint, so the pattern must hold at
        // least one stroke with at least one point.
        lastStrokePoint = pattern[0][0];
    }

    #endregion
    protected override void Update() {
        base.Update();
    }
}
