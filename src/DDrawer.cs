using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drawing surface of the tracing and filling challenges (ShapeDrawC, ShapeFillC, FillView,
/// DTest): a DCanvas shown on the drawing_over RawImage, over a base canvas on drawing_base that
/// keeps the accepted strokes. Points are normalised to the drawing area, 0..1 on each axis from
/// its bottom left. The subclasses run their steps as a stack of DStates, like OWS.
/// </summary>
public class DDrawer : MonoBehaviour
{
    public delegate void VoidCallback();
    public delegate void FloatCallback(float p);
    public delegate void ObjectCallback(Object o);

    public RawImage drawing_over;
    public RawImage drawing_base;
    /// <summary>
    /// The drawing area; drawing_over's own rect when not set.
    /// </summary>
    public RectTransform canvas_rt;
    /// <summary>
    /// Texture pixels on the shorter side of the area at most.
    /// </summary>
    public int resolution = 256;
    /// <summary>
    /// Pen radius as a share of the texture size.
    /// </summary>
    public float pen_thickness = 0.03f;

    [HideInInspector]
    public DCanvas drawing_canvas;
    [HideInInspector]
    public int w, h;

    DCanvas base_canvas;
    Texture2D drawing_texture;
    Texture2D base_texture;
    bool started;

    Stack<DState> state_stack = new Stack<DState>();
    DState state;

    /// <summary>
    /// Init waits for the first Update, after every Start of the scene: the layout has settled by
    /// then, and users can set their callbacks first (FillView.init).
    /// </summary>
    protected void Start()
    {
    }

    protected void Update()
    {
        if (!started)
            Init();
        if (state != null)
            state.Update();
    }

    protected void FixedUpdate()
    {
        if (state != null)
            state.FixedUpdate();
    }

    /// <summary>
    /// Sizes the canvases to the area as it is laid out now and shows them; called on the first
    /// Update. Subclasses finish their own setup after calling it.
    /// </summary>
    public virtual void Init()
    {
        if (canvas_rt == null)
            canvas_rt = drawing_over.rectTransform;

        Rect screen = SceneUtils.ComputeScreenRect(canvas_rt);
        float shortSide = Mathf.Min(screen.width, screen.height);
        float scale = shortSide > resolution ? resolution / shortSide : 1f;
        w = Mathf.Max(1, (int)(screen.width * scale));
        h = Mathf.Max(1, (int)(screen.height * scale));

        drawing_canvas = new DCanvas();
        drawing_canvas.Resize(w, h);
        ChangeThick(pen_thickness);
        drawing_texture = new Texture2D(w, h, TextureFormat.ARGB32, false);
        drawing_over.texture = drawing_texture;

        base_canvas = new DCanvas();
        base_canvas.Resize(w, h);
        base_texture = new Texture2D(w, h, TextureFormat.ARGB32, false);
        if (drawing_base != null)
            drawing_base.texture = base_texture;

        clearDrawing();
        clearBase();
        started = true;
    }

    public bool hasStarted()
    {
        return started;
    }

    public void ChangeThick(float t)
    {
        pen_thickness = t;
        if (drawing_canvas != null)
            drawing_canvas.pen = new DPen(Mathf.Max(1, (int)(w * t)), Mathf.Max(1, (int)(h * t)), 1f);
    }

    #region states

    /// <summary>
    /// The current state is paused and kept under the new one until PopState.
    /// </summary>
    public void PushState(DState s)
    {
        if (state != null)
        {
            state_stack.Push(state);
            state.Pause();
        }
        state = s;
        s.parent = this;
        s.Start();
    }

    /// <summary>
    /// Ends the current state and resumes the one under it, if any.
    /// </summary>
    public void PopState()
    {
        if (state != null)
        {
            state.End();
            state = null;
            if (state_stack.Count > 0)
            {
                state = state_stack.Pop();
                state.Resume();
            }
        }
    }

    /// <summary>
    /// Ends the current state and puts s in its place; the stack under it stays.
    /// </summary>
    public void ChangeState(DState s)
    {
        s.parent = this;
        if (state != null)
            state.End();
        state = s;
        s.Start();
    }

    /// <summary>
    /// Ends the current state and every stacked one.
    /// </summary>
    public void ClearState()
    {
        if (state != null)
            state.End();
        while (state_stack.Count > 0)
            state_stack.Pop().End();
        state = null;
    }

    /// <summary>
    /// Shows goodObject for a moment, then hides it, pops itself and calls the callback.
    /// </summary>
    public class ActionState : DState
    {
        GameObject goodObject;
        VoidCallback cb;
        float t;

        public ActionState(GameObject goodObject, VoidCallback cb)
        {
            this.goodObject = goodObject;
            this.cb = cb;
        }

        public override void Start()
        {
            t = 1.5f;
            if (goodObject != null)
                goodObject.SetActive(true);
        }

        public override void Update()
        {
            t -= Time.deltaTime;
            if (t < 0)
            {
                if (goodObject != null)
                    goodObject.SetActive(false);
                parent.PopState();
                if (cb != null)
                    cb();
            }
        }
    }

    /// <summary>
    /// Waits seconds (or frames, when counting frames), then pops itself and calls the callback,
    /// so the state under it is already resumed.
    /// </summary>
    class WaitState : DState
    {
        float left;
        bool frames;
        VoidCallback cb;

        public WaitState(float left, bool frames, VoidCallback cb)
        {
            this.left = left;
            this.frames = frames;
            this.cb = cb;
        }

        public override void Update()
        {
            left -= frames ? 1f : Time.deltaTime;
            if (left <= 0)
            {
                parent.PopState();
                if (cb != null)
                    cb();
            }
        }
    }

    public void Wait(float sec, VoidCallback cb)
    {
        PushState(new WaitState(sec, false, cb));
    }

    public void WaitFrames(int frames, VoidCallback cb)
    {
        PushState(new WaitState(frames, true, cb));
    }

    #endregion

    #region coordinates

    /// <summary>
    /// Screen pixels to the normalised drawing area.
    /// </summary>
    public Vector2 cvt(Vector3 screen)
    {
        Rect r = SceneUtils.ComputeScreenRect(canvas_rt);
        if (r.width <= 0 || r.height <= 0)
            return new Vector2(-1, -1);
        return new Vector2((screen.x - r.x) / r.width, (screen.y - r.y) / r.height);
    }

    /// <summary>
    /// A normalised point of the drawing area to world space, at depth z.
    /// </summary>
    public Vector3 cvtw(Vector2 p, float z)
    {
        Vector3[] c = new Vector3[4];
        canvas_rt.GetWorldCorners(c);
        // Corners run bottom left, top left, top right, bottom right.
        Vector3 x = c[3] - c[0];
        Vector3 y = c[1] - c[0];
        Vector3 q = c[0] + x * p.x + y * p.y;
        return new Vector3(q.x, q.y, z);
    }

    #endregion

    #region canvases

    public void UpdateDrawingTexture()
    {
        drawing_texture.SetPixels32(drawing_canvas.pixels);
        drawing_texture.Apply(false);
    }

    void UpdateBaseTexture()
    {
        base_texture.SetPixels32(base_canvas.pixels);
        base_texture.Apply(false);
    }

    /// <summary>
    /// Paints the whole figure with the pen colour: every pixel of the template loaded with
    /// createTester, or the whole area without one.
    /// </summary>
    public void FillDrawingTexture()
    {
        Color32[] template = drawing_canvas.vali_color;
        Color32[] pixels = drawing_canvas.pixels;
        for (int i = 0; i < pixels.Length; i++)
        {
            if (template == null || template[i].a > 2)
                pixels[i] = drawing_canvas.pen_color;
        }
        UpdateDrawingTexture();
    }

    public void clearDrawing()
    {
        drawing_canvas.Clear();
        UpdateDrawingTexture();
    }

    public void clearBase()
    {
        base_canvas.Clear();
        UpdateBaseTexture();
    }

    /// <summary>
    /// Lays the drawing over the base (alpha over), so accepted strokes stay when the drawing is
    /// cleared.
    /// </summary>
    public void pasteDrawing()
    {
        Color32[] src = drawing_canvas.pixels;
        Color32[] dst = base_canvas.pixels;
        for (int i = 0; i < src.Length; i++)
        {
            float a = src[i].a / 255f;
            if (a <= 0)
                continue;
            dst[i] = Color32.Lerp(dst[i], src[i], a);
            dst[i].a = (byte)Mathf.Max(dst[i].a, src[i].a);
        }
        UpdateBaseTexture();
    }

    #endregion

    /// <summary>
    /// Draws the example trace of pts (a Catmull-Rom stroke, like the user's) on the drawing at
    /// speed normalised units per second, then calls callback with o.
    /// </summary>
    public void TraceStroke(Vector2[] pts, ObjectCallback callback, Object o, float speed)
    {
        StartCoroutine(TraceStrokeCR(pts, callback, o, speed));
    }

    IEnumerator TraceStrokeCR(Vector2[] pts, ObjectCallback callback, Object o, float speed)
    {
        while (!started)
            yield return null;

        Vector2 last = pts[0];
        drawing_canvas.DrawLineF(last, last);
        for (int i = 0; i < pts.Length - 1; i++)
        {
            Vector2 a = i > 0 ? pts[i - 1] : pts[i];
            Vector2 d = i < pts.Length - 2 ? pts[i + 2] : pts[i + 1];
            float length = Mathf.Max(0.0001f, DStrokes.computeLength(a, pts[i], pts[i + 1], d));
            float t = 0;
            while (t < 1)
            {
                t = Mathf.Min(1, t + Time.deltaTime * speed / length);
                Vector2 p = DStrokes.cri(a, pts[i], pts[i + 1], d, t);
                drawing_canvas.DrawLineF(last, p);
                last = p;
                UpdateDrawingTexture();
                yield return null;
            }
        }

        if (callback != null)
            callback(o);
    }

    public void HiddeImage(Image img)
    {
        img.gameObject.SetActive(false);
    }

    public void ShowImage(Image img)
    {
        img.gameObject.SetActive(true);
    }
}
