/*
 * Shows a demonstration of pattern 8, then lets the user trace it with the mouse and logs a score.
 * Start parses the pattern, gives its first stroke to the tester and pushes ExampleState. When
 * ExampleState's TraceStroke callback fires, it changes to EvalState, which feeds mouse positions
 * to the tester and, once the attempt ends, logs the result and pops itself.
 */
using UnityEngine;

public class DTest : DDrawer{
    private DStrokeTester tester;
    private DStrokes sto;
    Vector2 ap;
    bool drag = false;

    void Start () {
        base.Start();
        sto = new DStrokes((Resources.Load("Challenges/Patterns/Numbers/8") as TextAsset).text);

        tester = new DStrokeTester();
        tester.SetStroke(sto.points[0]);

        PushState(new ExampleState());
    }

    /// <summary>
    /// Logs the mean distance, its standard deviation, and their sum as the total.
    /// </summary>
    void printError(){
       tester.Evaluate();
        Debug.Log("ended X:" + tester.mean + " sd:" + tester.sd + " total:" + (tester.mean + tester.sd));
    }

    void Update(){
        base.Update();
    }

    class EvalState : DState{
        bool drag = false;
        Vector2 ap;

        public override void Start(){
            DTest k = (DTest)parent;
        }

        void end(){
            DTest dk = ((DTest)parent);
            dk.printError();
            dk.PopState();
        }

        /// <summary>
        /// Dragging begins on mouse-down, with the tester reset at that point. Each frame stamps
        /// the last recorded stroke point in green and draws the pointer path in blue.
        /// </summary>
        public override void Update(){
            DTest k = (DTest)parent;
            Vector2 np = k.cvt(Input.mousePosition);

            if(drag){

                bool rr = k.tester.TraceStroke(np);
                if(rr)end();

                k.drawing_canvas.pen_color = new Color32(0,255, 0, 255);
                k.drawing_canvas.DrawStampF(k.tester.last_bp);
                k.drawing_canvas.pen_color = new Color32(0,0, 255, 255);
                k.drawing_canvas.NextStrokeF(np);

                // Releasing early still evaluates, scoring the remaining points against the last
                // position.
                if(!rr && Input.GetMouseButtonUp(0)){
                    drag = false;
                    end();
                }
            }else if(Input.GetMouseButtonDown(0)){
                drag = true;
                k.drawing_canvas.BeginStrokeF(np);
                k.tester.BeginStroke(np);
            }

            ap = np;

            k.UpdateDrawingTexture();
        }
    }

    class ExampleState : DState{
        public override void Start(){
            DTest dk = (DTest)parent;
            Debug.Log("hool");

            // Passes the first stroke, a callback, null and 0.3f to DDrawer's TraceStroke; the
            // callback switches to EvalState.
            dk.TraceStroke(dk.sto.points[0], delegate(Object o){
                end(o);
            }, null, 0.3f);
        }

        public override void Update(){
            DTest k = (DTest)parent;
            k.UpdateDrawingTexture();
        }

        private void end(Object o){
            DTest k = (DTest)parent;
            k.ChangeState(new EvalState());
        }
    }
}
