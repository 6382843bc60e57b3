/*
 * Holds an RGBA pixel buffer and paints anti-aliased round lines and textured brush strokes into
 * it, with a bounded undo and redo history of full-buffer snapshots. Resize must run first, since
 * it sets the width and height that every drawing method uses to scale normalized coordinates and
 * to index pixels as x + y * width. Strokes keep the last point in shared fields, so a Begin call
 * should start each stroke before its Next calls. When createTester has supplied a reference
 * image, DrawLine paints only where that image is opaque and counts newly covered pixels for
 * getEval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DCanvas
{
    //Pixels of the canvas!
    public Color32[] pixels;

    //Undo - Redo routines
    int   maxUndo=4;
    /// <summary>
    /// Spare snapshot buffers, reused so undo and redo do not allocate a new array for every step.
    /// Buffers are sized from pixels, so Resize empties the pool and the history.
    /// </summary>
    Stack<Color32[]> hpool = new Stack<Color32[]>();
    /// <summary>
    /// hundo holds states to restore on Undo and hredo states to restore on Redo, newest on top;
    /// each array in either came from geth.
    /// </summary>
    Stack<Color32[]> hundo = new Stack<Color32[]>();
    Stack<Color32[]> hredo = new Stack<Color32[]>();
    /// <summary>
    /// Takes a spare buffer from the pool, allocating one sized to the current pixels when the pool
    /// is empty; callers overwrite it fully with Array.Copy.
    /// </summary>
    Color32[] geth(){
        if(hpool.Count==0){
            hpool.Push(new Color32[pixels.Length]);
        }
        return hpool.Pop();
    }
    /// <summary>
    /// Returns a buffer to the pool for reuse, so the caller must stop using it.
    /// </summary>
    void delr(Color32[] r){
        hpool.Push(r);
    }
    /// <summary>
    /// Drops all history without returning the buffers to the pool, and disables both Undo and
    /// Redo.
    /// </summary>
    public void InitHistory(){
        canUndo = canRedo = false;
        hundo.Clear();
        hredo.Clear();
    }
    /// <summary>
    /// Call before a change so Undo can bring back the current pixels; redo states are recycled
    /// because a new edit ends that branch.
    /// </summary>
    public void SaveState(){
        canUndo = true;
        canRedo = false;
        var pep = geth();
        System.Array.Copy(pixels,pep,pixels.Length);
        while(hredo.Count>0)
            delr(hredo.Pop());
        hundo.Push(pep);
        // ToArray lists the stack newest first, so the last element is the oldest snapshot;
        // re-pushing the others from second-to-last down to the first rebuilds the stack in its
        // old order without it. With maxUndo 4, a fifth save leaves four snapshots and recycles
        // the first.
        if(hundo.Count>maxUndo){
            var arr = hundo.ToArray();
            hundo.Clear();
            for(int i=arr.Length-2;i>=0;i--)
                hundo.Push(arr[i]);
            delr(arr[arr.Length-1]);
        }
    }
    
    public bool canUndo, canRedo;
    /// <summary>
    /// Pushes the current pixels onto the redo stack before restoring the newest undo snapshot, so
    /// Redo can come back to this point; the restored buffer is then recycled.
    /// </summary>
    public void Undo(){
        if(!canUndo) return;
        var pep = geth();
        System.Array.Copy(pixels,pep,pixels.Length);
        hredo.Push(pep);
        pep=hundo.Pop();
        System.Array.Copy(pep,pixels,pixels.Length);
        delr(pep);
        canRedo=true;
        // canUndo turns false once the last snapshot has been used.
        canUndo = hundo.Count>0;
    }
    /// <summary>
    /// Mirror of Undo: the current pixels go onto the undo stack and the newest redo snapshot is
    /// restored.
    /// </summary>
    public void Redo(){
        if(!canRedo) return;
        var pep = geth();
        System.Array.Copy(pixels,pep,pixels.Length);
        hundo.Push(pep);
        pep=hredo.Pop();
        System.Array.Copy(pep,pixels,pixels.Length);
        delr(pep);
        canUndo=true;
        canRedo = hredo.Count>0;
    }
    /// <summary>
    /// Supplies the brush radius in pixels as pen.w; must be set before any drawing call.
    /// </summary>
    public DPen pen;
    /// <summary>
    /// Fraction of the reference image's opaque pixels that DrawLine has covered. With valid_c
    /// zero, as before createTester, the float division yields NaN or infinity rather than
    /// throwing.
    /// </summary>
    public float getEval(){
        return (float)valid_pixels/valid_c;
    }
    //Parameters
    private int w, h;           //Width and height
    public Color32 pen_color = new Color32(0,0,255,255);    //Color of the pen
    public int subsamples = 2;
    public float vali_th = 30f;

    /// <summary>
    /// Non-null vali switches DrawLine into masked mode; a flag turns true once a stroke covers
    /// that pixel, so each pixel counts toward valid_pixels at most once.
    /// </summary>
    bool[] vali;
    /// <summary>
    /// Reference colors sampled by createTester, indexed like pixels.
    /// </summary>
    public Color32[] vali_color;
    public bool[] vali_region;
    /// <summary>
    /// True unless the last DrawLine painted at least one pixel inside the reference mask; without
    /// a mask it stays true.
    /// </summary>
    public bool err;

    /// <summary>
    /// valid_pixels counts covered reference pixels; valid_c counts opaque reference pixels (alpha
    /// above 2).
    /// </summary>
    int valid_pixels;
    int valid_c;

    float sX, sY;               //Storage var for stroke
    float brushL;               //Storage var for brush stroke
    /// <summary>
    /// Random weights sampled across the brush width, refilled for each brush stroke.
    /// </summary>
    float[] brushPattern;

    /// <summary>
    /// Scales distance along the stroke into the divisor of the pattern weights, so the brush thins
    /// as the stroke grows.
    /// </summary>
    public float brushFade =0.0001f;
    /// <summary>
    /// Weight of per-pixel random speckle, 0 for none; brushNoiseDetail scales how finely it varies
    /// with position.
    /// </summary>
    public float brushNoise = 0.4f;
    public float brushNoiseDetail = 10.3f;
    public bool eraserMode;

    /// <summary>
    /// Euclidean distance over all four byte channels, alpha included, from 0 up to 510.
    /// </summary>
    public static float dis32(Color32 a, Color32 b){
        return Mathf.Sqrt((a.r-b.r)*(a.r-b.r)+(a.g-b.g)*(a.g-b.g)+(a.b-b.b)*(a.b-b.b)+(a.a-b.a)*(a.a-b.a));
    }
    /// <summary>
    /// Samples the image at this canvas's resolution into vali_color, counts its opaque pixels into
    /// valid_c and resets the coverage count; needs Resize first so w and h are set. Sampling uses
    /// i / w, so the last column and row fall just short of the image's far edges.
    /// </summary>
    public void createTester(Texture2D image){
        vali = new bool[w*h];
        vali_color = new Color32[w*h];
        valid_pixels = 0;
        valid_c = 0;
        for (int i = 0; i < w; i++) {
            for (int j = 0; j < h; j++) {
                Color32 c = (Color32)image.GetPixelBilinear((float)i/w,(float)j/h);
                vali_color[i+j*w] = c;
                vali[i] = false;
                // Alpha above 2 marks a pixel as part of the target; DrawLine gates painting on
                // the same test.
                if(c.a>2){
                    valid_c++;
                }
            }
        }
        Debug.Log("valid c:"+valid_c);
    }

    //Recreate canvas
    public void Resize(int W, int H)
    {
        w = W; h = H;
        hpool.Clear();
        InitHistory();
        // Starts as white with zero alpha, so the canvas is fully transparent.
        pixels = new Color32[w * h];
        for (int i = 0; i < w * h; i++)
            pixels[i] = new Color32(255, 255, 255, 0);
    }

    /// <summary>
    /// Takes normalized 0..1 coordinates, scales them by the canvas size and truncates to whole
    /// pixels before drawing.
    /// </summary>
    public void DrawLineF(Vector3 a, Vector3 b)
    {
        DrawLine((int)(a.x * w), (int)(a.y * h), (int)(b.x * w), (int)(b.y * h));
    }

    /// <summary>
    /// Records the stroke start and stamps a single dot there, because a zero-length line draws a
    /// disk of the pen radius.
    /// </summary>
    public void BeginStroke(float x, float y)
    {
        sX = x; sY = y;
        Vector2 oshit = new Vector2(x, y);
        DrawLine(oshit.x, oshit.y, oshit.x, oshit.y);
    }

    public void DrawStampF(Vector2 v)
    {
        DrawLineF(v, v);
    }

    public void BeginStrokeF(Vector3 a)
    {
        BeginStroke(a.x * w, a.y * h);
    }

    public void NextStrokeF(Vector3 a)
    {
        NextStroke(a.x * w, a.y * h);
    }

    /// <summary>
    /// Draws from the previous point to this one and makes this the new previous point, so
    /// consecutive calls form a connected path.
    /// </summary>
    public void NextStroke(float x, float y)
    {
        DrawLine(sX, sY, x, y);
        sX = x; sY = y;
    }

    /// <summary>
    /// Anti-aliased capsule: every pixel in the clamped bounding box is tested by the distance from
    /// its center to the segment.
    /// </summary>
    public void DrawLine(float x0, float y0, float x1, float y1)
    {
        //Begin and end pixels
        Vector2 d = new Vector2(x1 - x0, y1 - y0);
        Vector2 o = new Vector2(x0,y0);

        //Dot product to avoid sqrt
        float dd = Vector2.Dot(d, d);

        //Iterate only in line surroundings
        int xmi = Mathf.FloorToInt(Mathf.Min(x0, x1) - pen.w);
        int xma = Mathf.CeilToInt(Mathf.Max(x0, x1) + pen.w);
        int ymi = Mathf.FloorToInt(Mathf.Min(y0, y1) - pen.w);
        int yma = Mathf.CeilToInt(Mathf.Max(y0, y1) + pen.w);

        //Avoid out of limits
        if (xmi < 0) xmi = 0;
        if (ymi < 0) ymi = 0;
        if (xma > w - 1) xma = w - 1;
        if (ymi > h - 1) ymi = h - 1;
        if(xma < 0) xma = 0;
        if(yma < 0) yma = 0;
        if(xma > w - 1) xma = w - 1;
        if(yma > h - 1) yma = h - 1;

        //Draw all pixels
        if(dd==0d)dd=1;
        err = true;
        // With dd forced to 1 above, a zero-length segment has d zero, so t is zero, h equals o
        // and the shape becomes a disk around the start point.
        for (int i = xmi; i <= xma; i++)
            for (int j = ymi; j <= yma; j++)
            {
                // Pixel centers sit at +0.5 so distances are measured from the middle of each
                // pixel.
                Vector2 p = new Vector2(i + 0.5f, j + 0.5f);
                // t is the projection of p onto the segment, clamped so h is the nearest point on
                // the segment rather than on the infinite line; inside the loop h hides the height
                // field.
                float t = Mathf.Clamp01(Vector2.Dot(p - o, d) / dd);
                Vector2 h = o + d * t;

                //Distance to the line
                float D = (p - h).magnitude;

                //Brush alpha
                float A01 = 1f-(D - pen.w+0.5f);

                // Coverage is pen.w + 0.5 - D: with pen.w 3, a center 2 px away gets 1.5, clamped
                // to full; 3 px gives 0.5; 3.5 px or more is skipped, so the edge fades over one
                // pixel.
                if (A01 > 0f)
                {
                    //Clamp alpha
                    float A = Mathf.Clamp01(A01);
                    int ii = i + j * w;

                    // Masked mode: only pixels opaque in the reference are painted, each newly
                    // covered one raises valid_pixels once, and err clears when any pixel is
                    // painted.
                    if (vali!=null)
                    {
                        if(vali_color[ii].a>2){
                            //Alpha composite
                            pixels[ii].a = (byte)(pixels[i + j * w].a * (1f - A) + A * pen_color.a);
                            // Each channel moves toward pen_color by A and is truncated to a byte.
                            pixels[ii].r = (byte)(pixels[i + j * w].r * (1f - A) + A * pen_color.r);
                            pixels[ii].g = (byte)(pixels[i + j * w].g * (1f - A) + A * pen_color.g);
                            pixels[ii].b = (byte)(pixels[i + j * w].b * (1f - A) + A * pen_color.b);
                            if(!vali[ii]){
                                valid_pixels++;
                                vali[ii] = true;
                            }
                            err=false;
                        }
                        
                    }else{
                        //Alpha composite
                        pixels[ii].a = (byte)(pixels[i + j * w].a * (1f - A) + A * pen_color.a);
                        pixels[ii].r = (byte)(pixels[i + j * w].r * (1f - A) + A * pen_color.r);
                        pixels[ii].g = (byte)(pixels[i + j * w].g * (1f - A) + A * pen_color.g);
                        pixels[ii].b = (byte)(pixels[i + j * w].b * (1f - A) + A * pen_color.b);
                    }
                }
            }
    }

    //Clear canvas
    public void Clear()
    {
        // Sets every pixel to transparent black, unlike the transparent white from Resize, and
        // leaves history and coverage counts as they are.
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = new Color32(0, 0, 0, 0);
    }

    #region Brush stroke
    /// <summary>
    /// Signed fractional part: the sign is taken out, the integer part removed and the sign put
    /// back, so fract(-1.25) is -0.25.
    /// </summary>
    float fract(float x)
    {
        float s = Mathf.Sign(x);
        x *= s;
        return s * (x - (int)x);
    }

    /// <summary>
    /// Sine-based hash of a position; fract yields a value in (-1, 1), which the final scale and
    /// offset map into (0, 1). The same input gives the same value.
    /// </summary>
    float rand(Vector2 co)
    {
        return fract(Mathf.Sin(Vector2.Dot(co, new Vector2(12.9898f, 78.233f) * 3f)) * 43758.5453f) *0.5f+0.5f; 
    }

    Vector2 floor(Vector2 p)
    {
        return new Vector2(Mathf.Floor(p.x), Mathf.Floor(p.y));
    }

    Vector2 fract(Vector2 p)
    {
        return new Vector2(fract(p.x), fract(p.y));
    }

    /// <summary>
    /// Value noise: hashes the four lattice corners around p, blends them bilinearly with the
    /// smoothstep weights 3f² - 2f³, and squares the result, keeping it in 0..1 but skewed toward
    /// low values.
    /// </summary>
    float noise(Vector2 p)
    {
        Vector2 i = floor(p);
        Vector2 f = fract(p); f = f * f * (Vector2.one*3f- 2f * f);
        float v = Mathf.Lerp(Mathf.Lerp(rand(i + new Vector2(0f, 0f)), rand(i + new Vector2(1f, 0f)), f.x),
            Mathf.Lerp(rand(i + new Vector2(0f, 1f)), rand(i + new Vector2(1f, 1f)), f.x), f.y);
        return v*v;
    }

    #endregion

    public void BeginBrushStrokeF(Vector3 a)
    {
        BeginBrushStroke(a.x * w, a.y * h);
    }

    public void NextBrushStrokeF(Vector3 a)
    {
        NextBrushStroke(a.x * w, a.y * h);
    }

    /// <summary>
    /// False until the first segment of a brush stroke is drawn; later segments then skip pixels
    /// within about pen.w - 1 of their start point, where the previous segment already painted.
    /// </summary>
    bool brushStart = false;

    /// <summary>
    /// Resets the stroke length and draws a new random pattern, so each stroke gets its own
    /// streaks; unlike BeginStroke it paints nothing until the first NextBrushStroke.
    /// </summary>
    public void BeginBrushStroke(float x, float y)
    {
        brushStart = false;
        brushL = 0f;
        if(brushPattern == null)
            brushPattern = new float[25];
        for (int i = 0; i < brushPattern.Length; i++)
            brushPattern[i] = Random.value;
        sX = x; sY = y;
    }

    public void NextBrushStroke(float x, float y)
    {
        DrawBrushLine(sX, sY, x, y);
        sX = x; sY = y;
    }

    /// <summary>
    /// Same capsule coverage as DrawLine, then shaped by the joint fade, a streak pattern across
    /// the width, a fade along the stroke length and optional speckle; it ignores the reference
    /// mask and leaves err true.
    /// </summary>
    public void DrawBrushLine(float x0, float y0, float x1, float y1)
    {
        //Begin and end pixels
        Vector2 d = new Vector2(x1 - x0, y1 - y0);
        Vector2 o = new Vector2(x0, y0);

        //Dot product to avoid sqrt
        float dd = Vector2.Dot(d, d);
        float ddSqrt = Mathf.Sqrt(dd);

        //Iterate only in line surroundings
        int xmi = Mathf.FloorToInt(Mathf.Min(x0, x1) - pen.w);
        int xma = Mathf.CeilToInt(Mathf.Max(x0, x1) + pen.w);
        int ymi = Mathf.FloorToInt(Mathf.Min(y0, y1) - pen.w);
        int yma = Mathf.CeilToInt(Mathf.Max(y0, y1) + pen.w);

        //Avoid out of limits
        if (xmi < 0) xmi = 0;
        if (ymi < 0) ymi = 0;
        if (xma > w - 1) xma = w - 1;
        if (ymi > h - 1) ymi = h - 1;
        if (xma < 0) xma = 0;
        if (yma < 0) yma = 0;
        if (xma > w - 1) xma = w - 1;
        if (yma > h - 1) yma = h - 1;

        //Draw all pixels
        if (dd == 0d) dd = 1;
        err = true;
        // dS is the unit direction and nS its perpendicular, used to measure how far across the
        // stroke each pixel lies; for a zero-length segment both are zero, so every pixel reads
        // pattern index 0.
        Vector2 dS = d/Mathf.Sqrt(dd);
        Vector2 nS = new Vector2(dS.y,-dS.x);

        for (int i = xmi; i <= xma; i++)
            for (int j = ymi; j <= yma; j++)
            {
                Vector2 p = new Vector2(i + 0.5f, j + 0.5f);
                // tt is left unclamped because it places the pixel along the segment for the
                // length fade below.
                float tt = Vector2.Dot(p - o, d) / dd;
                float t = Mathf.Clamp01(tt);
                Vector2 h = o + d * t;
    
                //Distance to the line
                float D = (p - h).magnitude;

                //Brush alpha
                float A01 = 1f - (D - pen.w + 0.5f);

                if (A01 > 0f)
                {
                    //Brush pattern
                    float dot = Vector2.Dot(p - o, nS)/pen.w;

                    //Clamp alpha
                    float A = Mathf.Clamp01(A01);
                    int ii = i + j * w;
                    //Apply fade
                    if (brushStart)
                        A *= Mathf.Clamp01((p - o).magnitude - pen.w + 1f);

                    // |dot| runs from 0 on the center line to about 1 at the edge, so the pattern
                    // spans half the width and is mirrored on both sides; |dot| 0.5 gives pat
                    // 12.5, halfway between entries 12 and 13, and the modulo keeps indices in
                    // range at the edge.
                    float pat = Mathf.Abs(dot) * brushPattern.Length;
                    int pat0 = (int)(pat);
                    int pat1 = pat0+1;
                    float pt = pat-pat0;
                    // Near the start the divisor is small, so the ratio clamps to full paint; with
                    // brushFade 0.0001 at 5000 px the divisor is 0.5, a weight of 0.3 becomes 0.6,
                    // and weights below 0.5 leave gaps.
                    A *= Mathf.Clamp01(Mathf.Lerp(brushPattern[pat0 % brushPattern.Length] 
                        , brushPattern[pat1 % brushPattern.Length], pt)/((brushL + tt*ddSqrt)*brushFade));
                    // Speckle is sampled by canvas position, not stroke position, so it stays
                    // fixed on the canvas across strokes.
                    if(brushNoise>0){
                        A = Mathf.Clamp01(Mathf.Lerp(
                            A,
                            A*rand(new Vector2(p.x/w,p.y/this.h)*brushNoiseDetail),
                            brushNoise
                        ));
                    }
                    // The eraser clears alpha for every pixel inside the pen radius, whatever A
                    // the pattern produced.
                    if(eraserMode){
                        pixels[ii].a=0;
                    }else{
                    //Alpha composite
                        pixels[ii].a = (byte)Mathf.Min(255,pixels[i + j * w].a + A*255);
                        float uA = Mathf.Lerp(A,1f,1f-((float)pixels[ii].a / 255f));
                        pixels[ii].r = (byte)(pixels[ii].r * (1f - uA) + uA * pen_color.r);
                        pixels[ii].g = (byte)(pixels[ii].g * (1f - uA) + uA * pen_color.g);
                        pixels[ii].b = (byte)(pixels[ii].b * (1f - uA) + uA * pen_color.b);
                    }
                }
            }
        // Later segments of this stroke get the joint fade, and brushL grows by this segment's
        // length so the length fade carries across segments; a zero-length segment adds 1 since dd
        // was set to 1.
        brushStart = true;
        brushL += Mathf.Sqrt(dd);
    }
}
