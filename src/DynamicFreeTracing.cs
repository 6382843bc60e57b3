/*
 * Runs a mouse-tracing exercise over a pattern of strokes, where each stroke is an array of 2D
 * canvas points. It checks every movement against the current stroke and gives colour and sound
 * feedback. A StateMachine drives the flow: StartDrawing pushes ExampleState, which animates the
 * whole pattern and then changes to DrawingState. DrawingState follows the mouse, finishes strokes
 * through StrokeFinishedState (PatternFinishedState after the last stroke) and rejects them
 * through WrongTraceState, which replays the failed stroke with StrokeExampleState. The pen draws
 * into a DCanvas whose pixels are uploaded to textureOver, and PasteDrawing blends accepted
 * strokes into pixelsUnder and textureUnder. Start must run before any state is updated, because
 * it creates the canvas, textures and state machine.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class DynamicFreeTracing : MonoBehaviour
{
    /// <summary>
    /// Resets the sampler so that RecordPoint starts filling an empty pointCache and keeps every
    /// second call again.
    /// </summary>
    private void StartPointRecording()
    {
        pointWait = 0;
        pointStep = 1;
        pointCount = 0;
    }
    /// <summary>
    /// Down-samples the traced points into pointCache within a fixed capacity. After storing a
    /// point it ignores the next pointStep calls, so step 1 keeps every second call. When the cache
    /// is full it keeps only every second stored point and doubles the step. Example with capacity
    /// 50: the 51st stored point first compacts entries 0,2,…,48 into slots 0..24, so the count
    /// becomes 25 and the step 2, and from then on one call in three is kept.
    /// </summary>
    private void RecordPoint(Vector3 point)
    {
        if (pointWait > 0)
        {
            pointWait--;
            return;
        }
        if (pointCount >= pointCache.Length)
        {
            //shrink the array in half
            int newCount = pointCount / 2;
            for (int i = 0; i < newCount; i++)
            {
                // Reading index i*2 while writing index i is in order, because i*2 >= i, so no
                // source slot is overwritten before it is read.
                pointCache[i] = pointCache[i * 2];
            }
            pointCount = newCount;
            pointStep *= 2;
        }
        pointCache[pointCount++] = point;
        pointWait = pointStep;
    }

    /// <summary>
    /// Empties the state machine, which stops the exercise; StartDrawing is what sets up a new run.
    /// </summary>
    public void Cancel()
    {
        stateMachine.Clear();
    }

    /// <summary>
    /// Judges the user's live trace frame by frame. strokeIndex survives across strokes and
    /// retries, and segmentIndex is the pattern segment (point i to point i+1) that the pen has
    /// reached on the current stroke.
    /// </summary>
    class DrawingState : StateMachine.State
    {
        float t;
        int strokeIndex;
        int segmentIndex;
        float segmentLLength;

        /// <summary>
        /// True only while the button is held down and the current attempt has not been rejected or
        /// finished.
        /// </summary>
        bool drawing = false;
        DynamicFreeTracing dynamic;

        /// <summary>
        /// Canvas position from the previous frame, used as the start of this frame's movement
        /// segment.
        /// </summary>
        Vector2 lastMousePos;
        /// <summary>
        /// Set in Resume when the current stroke's total length is under 0.05 canvas units; such
        /// strokes use endingDistance as their finishing radius.
        /// </summary>
        bool isPoint;

        Vector3 checkPoint;
        int[] helperPos;
        int helperIndex;
        public DrawingState(DynamicFreeTracing d)
        {
            this.dynamic = d;
        }

        /// <summary>
        /// Signed distance of point from the plane through plane_point with the given normal. The
        /// normal is not normalized, so the result is scaled by its length; callers only compare
        /// results that share one normal, so the scale does not change which point wins.
        /// </summary>
        private static float PlanePointDistance(Vector3 plane_normal, Vector3 plane_point, Vector3 point)
        {
            return Vector3.Dot(point - plane_point, plane_normal);
        }

        /// <summary>
        /// Each frame either follows a pressed pen along the current stroke or waits for a press
        /// that begins one. A rejected or finished attempt returns early and skips the lastMousePos
        /// update at the end.
        /// </summary>
        public override void Update()
        {
            Vector2 mousePos = dynamic.Screen2Canvas(Input.mousePosition),
                MouseDelta;
            if (drawing)
            {
                MouseDelta = mousePos - lastMousePos;
                // Frames without movement are skipped, which also keeps MouseDelta·MouseDelta in
                // the division below away from zero.
                if (MouseDelta.magnitude > 1e-8f)
                {
                    dynamic.drawingCanvas.NextStrokeF(mousePos);
                    if (dynamic.onTracePoint != null)
                    {
                        dynamic.onTracePoint(mousePos);
                    }

                    dynamic.RecordPoint(mousePos);

                    // Both indices start at the current segment; lastSegIndex then scans ahead
                    // while lastSegmentIndex keeps the starting point.
                    int lastSegmentIndex = segmentIndex;
                    int lastSegIndex = segmentIndex;

                    // Moves forward over pattern vertices that lie within maxError of this frame's
                    // movement segment (lastMousePos to mousePos), so a fast stroke that skips
                    // several vertices in one frame still advances. The scan stops at the first
                    // vertex that is too far away.
                    while (lastSegIndex < dynamic.pattern[strokeIndex].Length - 1)
                    {
                        Vector2 p1 = dynamic.pattern[strokeIndex][lastSegIndex + 1];
                        // tt is the projection of p1 onto the movement segment, clamped to [0,1],
                        // so closestPoint is the nearest point of that segment to p1.
                        float tt = Mathf.Clamp(Vector2.Dot(p1 - lastMousePos, MouseDelta) / Vector2.Dot(MouseDelta, MouseDelta), 0.0f, 1.0f);
                        Vector2 closestPoint = lastMousePos + MouseDelta * tt, diff = closestPoint - p1;
                        if (diff.sqrMagnitude > dynamic.maxError * dynamic.maxError)
                            break;
                        lastSegIndex++;
                    }
                    bool outOfBounds = false;

                    // Among the vertices strictly between the start and the vertex the scan
                    // reached, finds the one furthest along the movement direction.
                    float maxDistance = float.NegativeInfinity;
                    int maxIndex = -1;
                    for (int i = lastSegmentIndex + 1; i < lastSegIndex; i++)
                    {
                        Vector2 p = dynamic.pattern[strokeIndex][i];
                        float d = PlanePointDistance(MouseDelta, lastMousePos, p);
                        if (d > maxDistance)
                        {
                            maxIndex = i;
                            maxDistance = d;
                        }
                    }

                    // The loop starts at lastSegmentIndex + 1 >= 1, so maxIndex > 0 just means
                    // some vertex was examined; the search range then ends at the furthest vertex
                    // in the movement direction.
                    if (maxIndex > 0) lastSegIndex = maxIndex;
                    // Segment i uses points i and i+1, so the last valid start is Length-2.
                    // Example: with 5 points, a scan that reached index 4 is pulled back to 3.
                    if (lastSegIndex >= dynamic.pattern[strokeIndex].Length - 1)
                        lastSegIndex--;

                    float minDist = float.PositiveInfinity;
                    int closestIndex = 0;
                    Vector2 closestPoint2 = Vector2.zero;
                    // Projects mousePos onto every segment in the range and keeps the nearest one;
                    // minDist holds the squared distance and closestIndex the segment.
                    for (int i = lastSegmentIndex; i <= lastSegIndex; i++)
                    {
                        Vector2 p1 = dynamic.pattern[strokeIndex][i];
                        Vector2 d = dynamic.pattern[strokeIndex][i + 1] - p1;
                        float t = Mathf.Clamp(Vector2.Dot(mousePos - p1, d) / Vector2.Dot(d, d), 0, 1);
                        Vector2 closestPoint = p1 + d * t;
                        Vector2 diff = closestPoint - mousePos;
                        float distance = diff.sqrMagnitude;

                        if (distance < minDist)
                        {
                            minDist = distance;
                            closestIndex = i;
                            closestPoint2 = closestPoint;


                            diff = new Vector2(-d.y, d.x);
                            Vector2 dd = diff.normalized;

                            float sign = Vector2.Dot(closestPoint - mousePos, dd);
                        }
                        if (distance > 1e7f)
                        {
                            Debug.Log("error goes here");
                        }

                    }

                    // The squared distance goes to the linear error calculator; the returned error
                    // is not read here.
                    dynamic.linearErrorCalculator.AddValue(minDist);
                    // Passes the distance as a fraction of the tolerance (1 means exactly maxError
                    // away) together with this frame's step length; the dirChanges field it keeps
                    // is checked just below.
                    dynamic.limitedCurvatureCalculator.AddValue(Mathf.Sqrt(minDist) / dynamic.maxError, MouseDelta.magnitude);

                    if (minDist > 1e7f)
                    {
                        Debug.Log("error goes here");
                    }

                    // Squared values are compared, so this rejects when the pen is farther than
                    // maxError from the stroke or has changed direction more than
                    // maxCurvatureChanges times.
                    if (minDist > dynamic.maxError * dynamic.maxError || dynamic.limitedCurvatureCalculator.dirChanges > dynamic.maxCurvatureChanges)
                    {
                        WrongTrace(Mathf.Sqrt(minDist));
                        return;
                    }

                    for (int i = segmentIndex + 1; i < closestIndex; i++)
                    {
                    }
                    // closestIndex was searched from segmentIndex upward, so progress along the
                    // stroke never moves backwards.
                    segmentIndex = closestIndex;
                    // On the last segment the stroke ends once the pen comes close enough to its
                    // final point.
                    if (segmentIndex == dynamic.pattern[strokeIndex].Length - 2)
                    {
                        float limDistance;
                        // The finishing radius is endingDistance when the next stroke starts
                        // within 0.01 of this stroke's end in cursive mode, or when the stroke is
                        // a point; otherwise it is maxError. For example, with endingDistance left
                        // at 0, Start sets it to penThickness, so both radii are 0.1 by default.
                        if (strokeIndex < dynamic.pattern.Length - 1 && dynamic.isCursive) //cursive
                        {
                            if ((dynamic.pattern[strokeIndex + 1][0] - dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1]).magnitude < 0.01f)
                                limDistance = dynamic.endingDistance;
                            else if (isPoint)
                                limDistance = dynamic.endingDistance;
                            else
                                limDistance = dynamic.maxError;

                        }
                        else if (isPoint)
                            limDistance = dynamic.endingDistance;
                        else
                            limDistance = dynamic.maxError;


                        float distance = (dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1] - mousePos).magnitude;
                        if (distance < limDistance)
                        {
                            // When the stroke does not flow into the next one, or is a point, a
                            // line is drawn to the exact end point so the stroke visibly ends on
                            // the pattern.
                            if (strokeIndex != dynamic.pattern.Length - 1 && dynamic.isCursive) //cursive
                            {
                                if ((dynamic.pattern[strokeIndex + 1][0] - dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1]).magnitude >= 0.01f)
                                    dynamic.drawingCanvas.NextStrokeF(dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1]);
                            }
                            else if (isPoint)
                            {
                                dynamic.drawingCanvas.NextStrokeF(dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1]);
                            }
                            // Remembered so that WrongTraceState can redraw the connector from
                            // here to the next stroke's start after a failed attempt.
                            dynamic.lastStrokePoint = mousePos;
                            StrokeFinished();
                            return;
                        }
                    }
                    // debugPoint is optional and marks the nearest point found on the pattern.
                    if (dynamic.debugPoint) dynamic.debugPoint.position = dynamic.Canvas2World(closestPoint2, 0);
                }
                // A successful finish clears drawing before this point is reached, so releasing
                // the button while still drawing always counts as a wrong trace.
                if (Input.GetMouseButtonUp(0))
                {
                    drawing = false;
                    HideHelper();
                    
                    Vector2 diff2 = mousePos - dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1];
                    WrongTrace(diff2.magnitude);
                    return;
                }
            }
            else if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null)
            {
                // A press starts a stroke only when no UI object is selected. Both calculators are
                // reset so the new attempt is judged on its own.
                dynamic.linearErrorCalculator.Reset();
                dynamic.limitedCurvatureCalculator.Reset();
                dynamic.drawIndicator.gameObject.SetActive(false);
                drawing = true;
                ShowHelper();
                dynamic.drawingCanvas.BeginStrokeF(mousePos);
                segmentIndex = 0;
                dynamic.drawingCanvas.DrawStampF(mousePos);
                // The press must land within maxError of the stroke's first point, or the attempt
                // is rejected at once.
                Vector2 diff = mousePos - dynamic.pattern[strokeIndex][0];
                if (diff.magnitude > dynamic.maxError)
                {
                    diff = mousePos - dynamic.pattern[strokeIndex][0];
                    WrongTrace(diff.magnitude);
                    return;
                }

                // A stroke shorter in total than endingDistance gives no movement to follow, so a
                // press that is also within endingDistance of its end point finishes it
                // immediately.
                float accLenght = 0;
                for (int i = 0; i < dynamic.pattern[strokeIndex].Length - 1; i++)
                {
                    accLenght += (dynamic.pattern[strokeIndex][i] - dynamic.pattern[strokeIndex][i + 1]).magnitude;
                }
                if (accLenght < dynamic.endingDistance)
                {
                    diff = mousePos - dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1];
                    if (diff.magnitude < dynamic.endingDistance)
                    {
                        StrokeFinished();
                        return;
                    }
                }

            }
            // Stored every frame, including the press frame, so the first movement after a press
            // is measured from the press position.
            lastMousePos = mousePos;
            dynamic.UpdateTextureOver();
        }
        /// <summary>
        /// Stops the attempt and hands control to WrongTraceState. strokeIndex is kept, so the same
        /// stroke is tried again afterwards.
        /// </summary>
        void WrongTrace(float distance)
        {
            drawing = false;
            segmentIndex = 0;
            if (dynamic.onStrokeImmediateWrongCallback != null)
            {
                dynamic.onStrokeImmediateWrongCallback();
            }
            dynamic.stateMachine.PushState(new WrongTraceState(dynamic, strokeIndex));
        }
        /// <summary>
        /// Advances to the next stroke. After the last stroke the state changes to
        /// PatternFinishedState and strokeIndex wraps to 0. In cursive mode, when the next stroke
        /// starts within 0.01 of this one's end, the drawing is pasted and drawing stays true, so
        /// the user continues without lifting the pen and no StrokeFinishedState is pushed.
        /// Otherwise StrokeFinishedState is pushed over this state.
        /// </summary>
        void StrokeFinished()
        {
            CompleteHelper();
            dynamic.limitedCurvatureCalculator.Reset();
            strokeIndex++;
            drawing = false;
            segmentIndex = 0;
            if (strokeIndex >= dynamic.pattern.Length)
            {
                strokeIndex = 0;
                dynamic.UpdateTextureOver();
                dynamic.stateMachine.ChangeState(new PatternFinishedState(dynamic));
                HideHelper();
            }
            else
            {
                dynamic.UpdateTextureOver();
                if (dynamic.isCursive) //cursive
                {
                    if ((dynamic.pattern[strokeIndex][0] - dynamic.pattern[strokeIndex - 1][dynamic.pattern[strokeIndex - 1].Length - 1]).magnitude < 0.01f)
                    {
                        dynamic.PasteDrawing();
                        if (dynamic.onStrokeRightCallback != null)
                        {
                            dynamic.onStrokeRightCallback();
                        }
                        drawing = true;
                        UpdateHelper();
                        dynamic.audioRight.Play();
                        return;
                    }
                }
                HideHelper();
                dynamic.stateMachine.PushState(new StrokeFinishedState(dynamic));
                // Without a connected continuation, the next stroke's start is the reference point
                // for the connector that WrongTraceState draws.
                dynamic.lastStrokePoint = dynamic.pattern[strokeIndex][0];
            }
        }
        void UpdateHelper()
        {
            // The helper circle marks the end point of the current stroke.
            dynamic.helperCircle.position = dynamic.Canvas2World(dynamic.pattern[strokeIndex][dynamic.pattern[strokeIndex].Length - 1], 0f);
        }
        void CompleteHelper()
        {
            // Spawns the completion effect at the circle's position, parented under this
            // component, and triggers the circle's "end" animation.
            GameObject o = Instantiate(dynamic.helperCircleEffect);
            o.transform.SetParent(this.dynamic.transform);
            o.transform.position = this.dynamic.helperCircle.position;
            dynamic.helperCircle.GetComponent<Animator>().SetTrigger("end");
        }
        void ShowHelper()
        {
            dynamic.helperCircle.gameObject.SetActive(true);
            dynamic.helperCircle.GetComponent<Animator>().SetTrigger("end");
        }
        void HideHelper()
        {
            dynamic.helperCircle.gameObject.SetActive(false);
        }
        /// <summary>
        /// Recomputes per-stroke data for the current strokeIndex: the point test, the draw
        /// indicator at the stroke's start, the helper position, and a fresh point sampler.
        /// </summary>
        public override void Resume()
        {
            float patLen = 0;
            for (int i = 1; i < dynamic.pattern[strokeIndex].Length; i++)
                patLen += (dynamic.pattern[strokeIndex][i] - dynamic.pattern[strokeIndex][i - 1]).magnitude;

            isPoint = patLen < 0.05f;

            dynamic.drawIndicator.gameObject.SetActive(dynamic.showDrawIndicator);
            dynamic.drawIndicator.position = dynamic.Canvas2World(dynamic.pattern[strokeIndex][0], 0);

            UpdateHelper();
            HideHelper();
            dynamic.StartPointRecording();
        }

        /// <summary>
        /// Clears both layers and places the draw indicator at the pattern's first point; pattern
        /// must hold at least one stroke with one point.
        /// </summary>
        public override void Start()
        {
            dynamic.drawingCanvas.BeginStrokeF(dynamic.pattern[0][0]);

            dynamic.Clear();

            dynamic.drawIndicator.gameObject.SetActive(dynamic.showDrawIndicator);

            dynamic.drawIndicator.position = dynamic.Canvas2World(dynamic.pattern[0][0], 0);

            UpdateHelper();
        }

        /// <summary>
        /// The draw indicator is hidden whenever this state ends.
        /// </summary>
        public override void End()
        {
            dynamic.drawIndicator.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reuses the right-stroke flash and sound, then raises onPathFinishCallback. The empty End
    /// override means onStrokeRightCallback is not raised when this state ends.
    /// </summary>
    class PatternFinishedState : StrokeFinishedState
    {
        public PatternFinishedState(DynamicFreeTracing d) : base(d)
        {
        }

        public override void End()
        {
        }

        public override void Start()
        {
            base.Start();
            if (dynamic.onPathFinishCallback != null)
            {
                dynamic.onPathFinishCallback();
            }
        }
    }
    /// <summary>
    /// Shows colorRight and plays the right sound for reactionDuration seconds, then restores
    /// colorStroke, merges the stroke into the under layer and pops itself. End raises
    /// onStrokeRightCallback.
    /// </summary>
    class StrokeFinishedState : StateMachine.State
    {
        float t;
        protected DynamicFreeTracing dynamic;

        public StrokeFinishedState(DynamicFreeTracing d)
        {
            dynamic = d;
        }

        public override void Update()
        {
            // t counts down the reaction time that Start sets.
            t -= Time.deltaTime;
            if (t < 0)
            {
                dynamic.imageOver.color = dynamic.colorStroke;
                dynamic.PasteDrawing();
                dynamic.stateMachine.PopState();
            }
        }

        public override void Start()
        {
            t = dynamic.reactionDuration;
            dynamic.imageOver.color = dynamic.colorRight;
            dynamic.audioRight.Play();
        }

        public override void End()
        {
            if (dynamic.onStrokeRightCallback != null)
            {
                dynamic.onStrokeRightCallback();
            }
        }
    }
    /// <summary>
    /// Shows colorWrong and plays the wrong sound for reactionDuration seconds, then clears the
    /// over layer and changes to StrokeExampleState to replay the failed stroke. End raises
    /// onStrokeWrongCallback.
    /// </summary>
    class WrongTraceState : StateMachine.State
    {
        float t;
        DynamicFreeTracing dynamic;
        int stroke;
        public WrongTraceState(DynamicFreeTracing d, int st)
        {
            stroke = st;
            dynamic = d;
        }

        public override void Update()
        {
            t -= Time.deltaTime;
            if (t < 0)
            {
                dynamic.imageOver.color = dynamic.colorStroke;
                dynamic.ClearOver();
                // For any stroke after the first, redraws and pastes the connector from
                // lastStrokePoint to this stroke's start, because ClearOver has just erased the
                // over layer.
                if (stroke > 0)
                {
                    dynamic.drawingCanvas.BeginStrokeF(dynamic.lastStrokePoint);
                    dynamic.drawingCanvas.NextStrokeF(dynamic.pattern[stroke][0]);
                    dynamic.PasteDrawing();
                }
                dynamic.stateMachine.ChangeState(new StrokeExampleState(dynamic, stroke));
            }
        }

        public override void Start()
        {
            t = dynamic.reactionDuration;
            dynamic.imageOver.color = dynamic.colorWrong;
            dynamic.audioWrong.Play();
        }

        public override void End()
        {
            if (dynamic.onStrokeWrongCallback != null)
            {
                dynamic.onStrokeWrongCallback();
            }
        }
    }
    /// <summary>
    /// Animates a single stroke at animationVel canvas units per second and moves exampleHand along
    /// it. When the stroke ends, OnStrokeFinish clears the over layer and pops the state. Restart
    /// resets the animation to the start of stroke si.
    /// </summary>
    public class StrokeExampleState : StateMachine.State
    {
        float t;
        int strokeIndex;
        int segmentIndex;
        float segmentLength;

        protected DynamicFreeTracing dynamic;
        protected void Restart(int si = 0)
        {
            strokeIndex = si;
            segmentIndex = 0;
            t = 0;
            segmentLength = 0;
            dynamic.drawingCanvas.BeginStrokeF(dynamic.pattern[strokeIndex][0]);
            if (dynamic.exampleHand)
                dynamic.exampleHand.gameObject.SetActive(true);
        }
        protected virtual void OnStrokeFinish()
        {
            segmentIndex = 0;
            strokeIndex = 0;
            dynamic.ClearOver();
            dynamic.stateMachine.PopState();
        }
        public StrokeExampleState(DynamicFreeTracing d, int strokeIndex)
        {
            this.strokeIndex = strokeIndex;
            this.dynamic = d;
        }

        public override void Update()
        {
            t += dynamic.animationVel * Time.deltaTime;
            // t is the distance covered on the current segment. segmentLength starts at 0, so the
            // first frame enters this loop and emits the stroke's first vertex. Any overshoot
            // carries over into the next segment.
            while (t > segmentLength)
            {
                t -= segmentLength;
                dynamic.drawingCanvas.NextStrokeF(dynamic.pattern[strokeIndex][segmentIndex]);
                segmentIndex++;

                // Segment s exists only while s <= Length-2; beyond that the stroke is complete.
                if (segmentIndex > dynamic.pattern[strokeIndex].Length - 2)
                {
                    OnStrokeFinish();
                    return;
                }
                segmentLength = (dynamic.pattern[strokeIndex][segmentIndex + 1] - dynamic.pattern[strokeIndex][segmentIndex]).magnitude;
            }
            // t / segmentLength is the fraction of the current segment covered, and it gives the
            // animated pen position.
            Vector3 mousePos = Vector2.Lerp(dynamic.pattern[strokeIndex][segmentIndex], dynamic.pattern[strokeIndex][segmentIndex + 1], t / segmentLength);
            dynamic.drawingCanvas.NextStrokeF(mousePos);
            if (dynamic.exampleHand)
                dynamic.exampleHand.position = dynamic.Canvas2World(mousePos, 0);
            dynamic.UpdateTextureOver();
        }

        public override void Start()
        {
            dynamic.drawingCanvas.BeginStrokeF(dynamic.pattern[strokeIndex][0]);
            if (dynamic.exampleHand)
                dynamic.exampleHand.gameObject.SetActive(true);
        }

        public override void End()
        {
            if (dynamic.exampleHand)
                dynamic.exampleHand.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Animates every stroke of the pattern in order at animationVel and then changes to
    /// DrawingState. Each stroke begins its own canvas stroke, so no line joins the end of one
    /// stroke to the start of the next.
    /// </summary>
    class ExampleState : StateMachine.State
    {
        float t;
        int strokeIndex;
        int segmentIndex;
        float segmentLength;
        DynamicFreeTracing dynamic;
        public ExampleState(DynamicFreeTracing d)
        {
            dynamic = d;
        }

        public override void Update()
        {
            t += dynamic.animationVel * Time.deltaTime;
            while (t > segmentLength)
            {
                t -= segmentLength;
                dynamic.drawingCanvas.NextStrokeF(dynamic.pattern[strokeIndex][segmentIndex]);
                segmentIndex++;

                if (segmentIndex > dynamic.pattern[strokeIndex].Length - 2)
                {
                    segmentIndex = 0;
                    strokeIndex++;
                    if (strokeIndex >= dynamic.pattern.Length)
                    {
                        strokeIndex = 0;
                        dynamic.Clear();
                        dynamic.stateMachine.ChangeState(new DrawingState(dynamic));
                        return;
                    }
                    else
                    {
                        // A new canvas stroke starts at the next stroke's first point, so the pen
                        // jumps there instead of drawing a line.
                        dynamic.drawingCanvas.BeginStrokeF(dynamic.pattern[strokeIndex][0]);
                    }
                }
                segmentLength = (dynamic.pattern[strokeIndex][segmentIndex + 1] - dynamic.pattern[strokeIndex][segmentIndex]).magnitude;
            }
            Vector3 mousePos = Vector2.Lerp(dynamic.pattern[strokeIndex][segmentIndex], dynamic.pattern[strokeIndex][segmentIndex + 1], t / segmentLength);
            dynamic.drawingCanvas.NextStrokeF(mousePos);

            if (dynamic.exampleHand)
                dynamic.exampleHand.position = dynamic.Canvas2World(mousePos, 0);
            dynamic.UpdateTextureOver();
        }

        public override void Start()
        {
            dynamic.drawingCanvas.BeginStrokeF(dynamic.pattern[0][0]);
            if (dynamic.exampleHand)
                dynamic.exampleHand.gameObject.SetActive(true);
        }

        public override void End()
        {
            if (dynamic.exampleHand)
                dynamic.exampleHand.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps a smoothed first difference in lastDx and its change in secondDerivative.
    /// </summary>
    public class CurvatureCalculator
    {
        public float lastX;
        public float lastDx;

        public float smoothing = .8f;

        /// <summary>
        /// The second derivative of the last value fed to this calculator. Not reliable at close range, may exhibit jitter
        /// </summary>
        public float secondDerivative;

        public void Reset()
        {
        }

        /// <summary>
        /// Example from a zeroed state with smoothing 0.8: AddValue(10) gives dx = 10 × 0.2 = 2, so
        /// lastDx and secondDerivative both become 2.
        /// </summary>
        public void AddValue(float x)
        {
            // Note how lastDx is actually the smoothed first derivative of this curvature calculator, 
            // whereas the second derivative comes from using this first derivative on itself
            float dx = lastX + (x - lastX) * (1 - smoothing) - lastDx;
            secondDerivative = dx - lastDx;
            lastDx = dx;
        }
    }

    /// <summary>
    /// Fits a least-squares line through the values fed in, using each value's 1-based position as
    /// x. Running means, variance and covariance are updated incrementally. error is the absolute
    /// distance of the newest value from the current line, and maxError is the largest such
    /// distance since Reset.
    /// </summary>
    public class LinearErrorCalculator
    {
        int n = 0;
        float meanX = 0;
        float meanY = 0;
        float varX = 0;
        float covXY = 0;

        public float error;
        public float maxError;

        public void Reset()
        {
            maxError = 0;
            n = 0;
            covXY = 0;
            varX = 0;
            meanX = 0;
            meanY = 0;
        }

        /// <summary>
        /// Example: feeding 0 and then 2 gives meanX 1.5, meanY 1, varX 0.25 and covXY 0.5 after
        /// the second value, so a = 2 and b = -2. The line through (2,2) has zero error, so points
        /// on a straight line give error 0.
        /// </summary>
        public float AddValue(float y)
        {
            n++;
            float x = n;
            float deltaX = x - meanX;
            float deltaY = y - meanY;
            // Population variance update: var_n = var_{n-1} + ((n-1)/n·δx² − var_{n-1})/n, where
            // δx is measured from the old mean.
            varX += ((n - 1f) / n * deltaX * deltaX - varX) / n;
            covXY += ((n - 1f) / n * deltaX * deltaY - covXY) / n;
            // The means are updated only after the variance and covariance, because those updates
            // need deltas from the old means.
            meanX += (deltaX) / n;
            meanY += (deltaY) / n;

            float a = covXY / varX;
            float b = meanY - a * meanX;

            error = Mathf.Abs(y - (a * x + b));
            maxError = Mathf.Max(error, maxError);
            return error;
        }
    }

    /// <summary>
    /// Limit on the number of direction changes that limitedCurvatureCalculator may report before a
    /// trace is rejected.
    /// </summary>
    public int maxCurvatureChanges = 4;
    public LinearErrorCalculator linearErrorCalculator = new LinearErrorCalculator();
    public LimitedCurvatureCalculator limitedCurvatureCalculator = new LimitedCurvatureCalculator();
    public RawImage imageOver, imageUnder, imageBase;

    public bool aspectRatioFix;

    /// <summary>
    /// Tolerance in canvas units, where the image spans 0..1 on each axis while aspectRatioX and
    /// aspectRatioY are 1.
    /// </summary>
    public float maxError = 0.1f;

    /// <summary>
    /// Pen size as a fraction of the canvas size; InitCanvas turns it into pixels.
    /// </summary>
    public float penThickness = 0.1f;

    /// <summary>
    /// Speed of the example animations in canvas units per second.
    /// </summary>
    public float animationVel = 1;

    /// <summary>
    /// Seconds that the right and wrong colour flashes last.
    /// </summary>
    public float reactionDuration;
    public Color colorRight;
    public Color colorStroke;
    public AudioSource audioRight;

    public AudioSource audioWrong;

    public Color colorWrong;

    public RectTransform exampleHand;

    public RectTransform drawIndicator;
    /// <summary>
    /// Pixels of the accepted strokes, one per canvas pixel, uploaded to textureUnder.
    /// </summary>
    Color32[] pixelsUnder;

    RectTransform imageRT;

    Canvas canvas;
    /// <summary>
    /// Bounding boxes of the base image in screen pixels and in world space, refreshed by
    /// ComputeScreenRect.
    /// </summary>
    Rect screenRec, worldRec;

    /// <summary>
    /// Nothing in this class assigns these after initialization.
    /// </summary>
    private float aspectRatioX = 1, aspectRatioY = 1;

    /// <summary>
    /// Capacity that Start gives pointCache.
    /// </summary>
    public int maxPoints = 50;
    [HideInInspector]
    public Vector2[] pointCache = new Vector2[50];
    /// <summary>
    /// Number of calls RecordPoint ignores after each stored point; it doubles each time the cache
    /// is compacted.
    /// </summary>
    private int pointStep = 1;

    [HideInInspector]
    public int pointCount;
    private int pointWait;
    [HideInInspector]
    public System.Action onStrokeRightCallback;
    [HideInInspector]
    public System.Action onStrokeWrongCallback;
    [HideInInspector]
    public System.Action onPathFinishCallback;

    public bool showDrawIndicator = true;
    public RectTransform helperCircle;
    public GameObject helperCircleEffect;

    protected int canvasWidth;
    protected int canvasHeight;
    private float aspectRatio;

    /// <summary>
    /// When true, strokes whose start meets the previous stroke's end are traced as one continuous
    /// movement.
    /// </summary>
    public bool isCursive = true;

    protected DCanvas drawingCanvas;
    protected Texture2D textureOver;
    protected Texture2D textureUnder;

    public bool useCheckPoints;
    public System.Action<Vector2> onTracePoint;
    public System.Action onStrokeImmediateWrongCallback;

    public RectTransform debugPoint;
    /// <summary>
    /// Finishing radius for joined strokes and point strokes; if it is 0, Start sets it to
    /// penThickness.
    /// </summary>
    public float endingDistance;
    protected StateMachine stateMachine;
    /// <summary>
    /// Point from which WrongTraceState redraws the connector to a retried stroke.
    /// </summary>
    protected Vector2 lastStrokePoint;
    /// <summary>
    /// Makes the one-time setup in Start run only once, even when StartDrawing calls Start before
    /// Unity does.
    /// </summary>
    bool started = false;

    /// <summary>
    /// Takes the base image's four world corners and builds their bounding boxes in world and
    /// screen space. A null camera in WorldToScreenPoint maps world positions directly to screen
    /// positions, as for a screen-space overlay canvas.
    /// </summary>
    protected void ComputeScreenRect()
    {
        Vector3[] worldCorners = new Vector3[4];
        imageRT.GetWorldCorners(worldCorners);
        float minX = float.PositiveInfinity, maxX = float.NegativeInfinity;
        float minY = float.PositiveInfinity, maxY = float.NegativeInfinity;
        float minXw = float.PositiveInfinity, maxXw = float.NegativeInfinity;
        float minYw = float.PositiveInfinity, maxYw = float.NegativeInfinity;
        for (int i = 0; i < 4; i++)
        {
            if (worldCorners[i].x < minXw) minXw = worldCorners[i].x;
            if (worldCorners[i].x > maxXw) maxXw = worldCorners[i].x;
            if (worldCorners[i].y < minYw) minYw = worldCorners[i].y;
            if (worldCorners[i].y > maxYw) maxYw = worldCorners[i].y;

            Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(null, worldCorners[i]);
            if (screenPos.x < minX) minX = screenPos.x;
            if (screenPos.x > maxX) maxX = screenPos.x;
            if (screenPos.y < minY) minY = screenPos.y;
            if (screenPos.y > maxY) maxY = screenPos.y;
            worldCorners[i] = screenPos;
        }
        screenRec = new Rect(minX, minY, maxX - minX, maxY - minY);
        worldRec = new Rect(minXw, minYw, maxXw - minXw, maxYw - minYw);
    }
    /// <summary>
    /// Scales the base image to be square on screen. A 400×800 rect, for example, gets a y scale of
    /// 0.5 and becomes 400×400. The canvas size in pixels then follows the screen rect, or the
    /// larger side of it when aspectRatioFix is set. With penThickness 0.1 on a 400-pixel canvas
    /// the pen is 40 pixels wide.
    /// </summary>
    public void InitCanvas()
    {
        imageRT = imageBase.GetComponent<RectTransform>();

        ComputeScreenRect();

        if (screenRec.height > screenRec.width)
        {
            imageRT.localScale = new Vector3(1, screenRec.width / screenRec.height, 1);
        }
        else
        {
            imageRT.localScale = new Vector3(screenRec.height / screenRec.width, 1, 1);
        }

        // The screen rect depends on the scale just set, so it is measured again before the canvas
        // is sized.
        ComputeScreenRect();

        canvas = GetComponentInParent<Canvas>();

        ComputeScreenRect();
        canvasWidth = (int)screenRec.width;
        canvasHeight = (int)screenRec.height;
        if (aspectRatioFix)
        {
            int n = Mathf.Max(canvasWidth, canvasHeight);
            canvasWidth = canvasHeight = n;
        }
        aspectRatio = (float)canvasWidth / canvasHeight;

        textureOver = new Texture2D(canvasWidth, canvasHeight, TextureFormat.RGBA32, false);
        pixelsUnder = new Color32[canvasWidth * canvasHeight];
        drawingCanvas = new DCanvas();
        drawingCanvas.Resize(canvasWidth, canvasHeight);
        drawingCanvas.pen = new DPen((int)(canvasWidth * penThickness), (int)(canvasHeight * penThickness), 1);
        drawingCanvas.pen_color = new Color32(255, 255, 255, 255);
        imageOver.texture = textureOver;

        textureUnder = new Texture2D(canvasWidth, canvasHeight, TextureFormat.RGBA32, false);
        imageUnder.texture = textureUnder;
        // The helper circle is sized from endingDistance relative to the image's rect height.
        float helperCircleSize = endingDistance * imageRT.rect.height * 0.4f;
        if (helperCircle)
            helperCircle.sizeDelta = new Vector2(helperCircleSize, helperCircleSize);
    }
    /// <summary>
    /// Copies the DCanvas pixels into the over texture and uploads them without rebuilding mipmaps.
    /// </summary>
    public void UpdateTextureOver()
    {
        textureOver.SetPixels32(drawingCanvas.pixels);
        textureOver.Apply(false);
    }
    public void UpdateTextureUnder()
    {
        textureUnder.SetPixels32(pixelsUnder);
        textureUnder.Apply(false);
    }

    /// <summary>
    /// Maps canvas coordinates onto the image's world rect, for example (0.5, 0.5) to its centre.
    /// The rect is recomputed on every call, so the result follows layout changes.
    /// </summary>
    public Vector3 Canvas2World(Vector3 p, float z = 0)
    {
        ComputeScreenRect();
        return new Vector3(p.x * worldRec.width / aspectRatioX + worldRec.x, p.y * worldRec.height / aspectRatioY + worldRec.y, z);
    }
    public float Canvas2WorldSize(float p, float z)
    {
        ComputeScreenRect();
        return p * worldRec.width / aspectRatioX;
    }
    /// <summary>
    /// Inverse of Canvas2World for screen pixels: the image's lower-left corner maps to (0,0) and
    /// its upper-right corner to (aspectRatioX, aspectRatioY).
    /// </summary>
    protected Vector2 Screen2Canvas(Vector3 p)
    {
        ComputeScreenRect();
        return new Vector2((p.x - screenRec.x) / screenRec.width * aspectRatioX, (p.y - screenRec.y) / screenRec.height * aspectRatioY);
    }

    /// <summary>
    /// Hiding takes effect at once; showing waits until DrawingState's Start or Resume turns the
    /// indicator on again.
    /// </summary>
    public void SetShowDrawIndicator(bool show)
    {
        showDrawIndicator = show;
        if (!show && drawIndicator.gameObject.activeSelf) drawIndicator.gameObject.SetActive(false);
    }

    public void Clear()
    {
        ClearOver();
        ClearUnder();
    }
    /// <summary>
    /// Fills the pen layer with fully transparent pixels that keep the pen's RGB.
    /// </summary>
    public void ClearOver()
    {
        for (int i = 0; i < drawingCanvas.pixels.Length; i++)
        {
            drawingCanvas.pixels[i] = new Color32(drawingCanvas.pen_color.r, drawingCanvas.pen_color.g, drawingCanvas.pen_color.b, 0);
        }
        UpdateTextureOver();
    }
    public void ClearUnder()
    {
        for (int i = 0; i < pixelsUnder.Length; i++)
        {
            pixelsUnder[i] = new Color32(0, 0, 0, 0);
        }
        UpdateTextureUnder();
    }

    /// <summary>
    /// Blends each over pixel into the under layer by its own alpha, so alpha 255 replaces the
    /// under pixel, 0 keeps it and 128 moves it about halfway. The over layer is then cleared. This
    /// relies on both pixel arrays having canvasWidth × canvasHeight entries.
    /// </summary>
    public void PasteDrawing()
    {
        for (int i = 0; i < drawingCanvas.pixels.Length; i++)
        {
            pixelsUnder[i] = Color32.Lerp(pixelsUnder[i], drawingCanvas.pixels[i], drawingCanvas.pixels[i].a / 255f);
        }
        UpdateTextureUnder();
        ClearOver();
    }
    /// <summary>
    /// The endingDistance default is applied on every call, while the setup inside the started
    /// check runs once. StartDrawing may call this before Unity does.
    /// </summary>
    protected virtual void Start()
    {
        if (endingDistance == 0)
        {
            endingDistance = this.penThickness;
        }
        if (!started)
        {
            
            pointCache = new Vector2[maxPoints];
            InitCanvas();
            stateMachine = new StateMachine();

            imageOver.color = colorStroke;
            imageUnder.color = colorStroke;

            Clear();

            started = true;

            if (helperCircle)
                helperCircle.gameObject.SetActive(false);



        }

    }



    /// <summary>
    /// Forwards the frame to the state machine that Start creates; Unity runs Start before the
    /// first Update.
    /// </summary>
    protected virtual void Update()
    {
        stateMachine.Update();
    }

    /// <summary>
    /// Strokes of canvas points indexed [stroke][point]; segment i of a stroke runs from point i to
    /// point i+1, so its last segment starts at Length-2.
    /// </summary>
    internal Vector2[][] pattern;
    /// <summary>
    /// Begins a new run: it drops any running states, resets the sampler, shows the template,
    /// clears both layers and pushes ExampleState, which hands over to DrawingState once the
    /// demonstration ends.
    /// </summary>
    public void StartDrawing(Vector2[][] pattern, Texture2D template)
    {
        if (!started)
        {

            Start();
        }
        stateMachine.Clear();
        StartPointRecording();
        imageBase.texture = template;

        imageOver.color = colorStroke;
        imageUnder.color = colorStroke;
        this.pattern = pattern;

        Clear();

        lastStrokePoint = pattern[0][0];
        stateMachine.PushState(new ExampleState(this));
    }
}
