/*
 * Runs a stroke-tracing exercise on a DDrawer. StartPattern loads an outline image and stroke
 * point lists, SetDrawing places numbered guide points and can draw a dotted guide texture, and an
 * EvalState is pushed. EvalState checks each mouse stroke in order against the current stroke with
 * DStrokeTester: a valid stroke moves on, and an invalid one pushes ErrorState, which shows the
 * wrong colour, clears and pops. After the last stroke, EndPattern replaces the evaluation with an
 * ActionState carrying good_object and the finish callback. Init must run before SetDrawing when
 * generate_guide is set, because it allocates the template buffers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShapeDrawC : DDrawer
{
    public class Level
    {
    }

    public SDPattern[] patterns;
    public ShapeDrawLB sdl;

    public AudioSource good_sound;
    public AudioSource bad_sound;
    public AudioSource aso;

    public bool generate_guide ;

    AudioClip[] number_sounds;
    public GameObject good_object;
    public delegate void SDCallback();

    /// <summary>
    /// Strokes come from patterns_path plus name plus "_line" as a text asset. The outline comes
    /// from template_path plus name plus "_outline".
    /// </summary>
    string patterns_path = "Challenges/Patterns/Drawings/";
    string template_path = "Images/Challenges/Drawings/";

    public Color right_color = new Color(0,1,0,1);
    public Color wrong_color = new Color(1,0,0,1);
    public Color normal_color = new Color(0,0,0,1);

    public Color guide_visited = new Color(0.2f, 1, 0.2f, 1);
    public Color guide_unvisited = new Color(0.5f, 0.5f, 1, 1);

    /// <summary>
    /// Sample count per segment is (length + 1) × sample_res. sample_size is the half-width of each
    /// dot as a fraction of the texture size.
    /// </summary>
    public float sample_res = 64;

    public float sample_size = 0.001f;

    /// <summary>
    /// point_number_sep offsets the number labels from their points. point_line_sep is the minimum
    /// gap between guide dots.
    /// </summary>
    public float point_number_sep = 0.01f;
    public float point_line_sep = 0.01f;

    DDrawer.VoidCallback fcallb;

    EvalState eval;

    UnityEngine.UI.RawImage[] guide_points;
    UnityEngine.UI.Text[] guide_numbers;

    public GameObject guide_point_prefab;
    public GameObject guide_number_prefab;

    public RawImage template_image;

    Texture2D template_texture;

    Color32[] template_colors;

    public int st;

    /// <summary>
    /// Example: pattern "star" loads "Images/Challenges/Drawings/star_outline" and
    /// "Challenges/Patterns/Drawings/star_line".
    /// </summary>
    public void StartPattern(SDPattern p, DDrawer.VoidCallback finish_callback)
    {
        template_image.texture = Resources.Load (template_path + p.pattern + "_outline") as Texture2D;
        Vector2[][] strokes =
            DStrokes.readStroke ((Resources.Load (patterns_path + p.pattern + "_line") as TextAsset).text);
        SetDrawing (strokes);
        PushState (eval = new EvalState (strokes)); 
        fcallb = finish_callback;
    }

    public void EndPattern() {
        // Pops only while evaluation is still active, then pushes the ActionState that shows
        // good_object and runs fcallb.
        if(eval != null) {
            PopState();
            eval = null;
        }

        PushState(new DDrawer.ActionState(good_object, fcallb));
    }

    /// <summary>
    /// Index 0 plays clip "1". Indices of 10 or more are silent.
    /// </summary>
    void PlayNumber(int i) {
        if (i < number_sounds.Length) {
            aso.clip = number_sounds[i];
            aso.Play();
        }
    }

    public override void Init ()
    {
        base.Init ();

        number_sounds = new AudioClip[10];
        // Loads the clips named "1" to "10" into slots 0 to 9.
        for (int i = 1; i <= 10; i++) {
            number_sounds [i - 1] = (AudioClip)Resources.Load ("Sounds/EN/Text 3D/" + (i).ToString ());
        }

        if (generate_guide) {
            template_texture = new Texture2D (w, h, TextureFormat.ARGB32, false);
            template_image.texture = template_texture;
            template_colors = new Color32[w * h];
            for (int i = 0; i < template_colors.Length; i++) {
                template_colors [i] = new Color32 (255, 255, 255, 255);
            }
        }

        sdl.dStart ();
    }


    void DrawSamplePoint(Vector2 p) {
        // Maps a normalised point to pixels and fills a clamped square around it. Example: w = 512
        // and sample_size 0.001 give int(0.512) = 0, so only one pixel.
        int x = (int)(p.x * w);
        int y = (int)(p.y * h);
        int lx = x - (int)(sample_size * w);
        int ly = y - (int)(sample_size * h);
        int ux = x + (int)(sample_size * w);
        int uy = y + (int)(sample_size * h);

        if (lx < 0) {
            lx = 0;
        }
        if (lx >= w) {
            lx = w - 1;
        }

        if (ly < 0) {
            ly = 0;
        }
        if (ly >= h) {
            ly = h - 1;
        }

        if (ux < 0) {
            ux = 0;
        }
        if (ux >= w) {
            ux = w - 1;
        }
        if (uy < 0) {
            uy = 0;
        }
        if (uy >= h) {
            uy = h - 1;
        }

        for (int i = lx; i <= ux; i++) {
            for (int j = ly; j <= uy; j++) {
                // Row-major index, matching the SetPixels32 layout.
                template_colors [i  + j * w] = new Color32 (0, 0, 0, 255);
            }
        }
    }

    /// <summary>
    /// Called when one stroke remains: hides the first guide and shows the final, extra guide.
    /// </summary>
    void aboutToEnd() {
        guide_points [0].gameObject.SetActive (false);
        guide_numbers [0].gameObject.SetActive (false);
        guide_points [guide_points.Length - 1].gameObject.SetActive (true);
        guide_numbers [guide_points.Length - 1].gameObject.SetActive (true);
    }

    int n_i;
    /// <summary>
    /// Places a guide point at b and its number beside it. The number is offset along (ta.y,
    /// -ta.x), the tangent turned a quarter turn clockwise, by point_number_sep. n_i numbers the
    /// guides from 1.
    /// </summary>
    void AddGuide(Vector2 b, Vector2 ta) {
        GameObject gp = Instantiate (guide_point_prefab);
        RectTransform r = gp.GetComponent<RectTransform> ();
        r.SetParent (canvas_rt);
        r.position = cvtw (b, 0); 
        UnityEngine.UI.RawImage ri = gp.GetComponent<RawImage> ();
        ri.color = guide_unvisited;
        guide_points [n_i - 1] = ri; 

        GameObject gt = Instantiate (guide_number_prefab);
        RectTransform r2 = gt.GetComponent<RectTransform> ();
        r2.SetParent (canvas_rt);

        Vector2 v = new Vector2 (ta.y, -ta.x);
        v = v.normalized;

        UnityEngine.UI.Text t = gt.GetComponent<Text> ();
        t.text = n_i.ToString ();
        guide_numbers [n_i - 1] = t;
        r2.position = cvtw (b + v * point_number_sep, 0);

        n_i++;
    }

    Vector2[][] points;

    /// <summary>
    /// Builds one guide per stroke start plus one at the end of the last stroke. For example, 3
    /// strokes give guides numbered 1 to 4.
    /// </summary>
    void SetDrawing(Vector2[][] points) {
        this.points = points;
        if (generate_guide) {
            for (int i = 0; i < template_colors.Length; i++) {
                template_colors [i] = new Color32 (255, 255, 255, 255);
            }
        }
        n_i = 1;
        // Destroys the previous pattern's guides before new arrays replace them.
        if (guide_points != null) {
            foreach (RawImage ri in guide_points) {
                Destroy (ri.gameObject);
            }
            foreach (UnityEngine.UI.Text t in guide_numbers) {
                Destroy (t.gameObject);
            }

        }
        guide_points = new RawImage[points.Length + 1];
        guide_numbers = new Text[points.Length + 1];
        for (int stn = 0; stn < points.Length; stn++) {
            Vector2[] ps = points [stn];
            for (int i = 0; i < ps.Length - 1; i++) {
               

                // Each segment uses four points, p3, p0, p1 and p2. At a stroke's ends the missing
                // neighbour is replaced by the endpoint itself.
                Vector2 p0 = ps [i];
                Vector2 p1 = ps [i + 1];
                Vector2 p2 = p1;
                Vector2 p3 = p0;
                if (i < ps.Length - 2) {
                    p2 = ps [i + 2];
                }

                if (i > 0) {
                    p3 = ps [i - 1];
                }


                if (i == 0) {
                    AddGuide (p0, DStrokes.crit (p3, p0, p1, p2, 0));
                }
                if(i == ps.Length - 2 && stn == points.Length - 1) {
                    AddGuide (p1, DStrokes.crit (p3, p0, p1, p2, 1));
                }

               
                // Example: a length of 0.5 with sample_res 64 gives 96 samples. A dot is drawn
                // only once a sample is more than point_line_sep from the last dot.
                int nn = (int)((DStrokes.computeLength (p3, p0, p1, p2) + 1) * sample_res);

                if (generate_guide) {
                    Vector2 lastp = new Vector2 (0, 0);
                    for (int j = 0; j < nn; j++) { 
                        Vector2 p = DStrokes.cri (p3, p0, p1, p2, (float)j / nn);
                        if (j == 0 || Vector2.Distance (lastp, p) > point_line_sep) {

                            DrawSamplePoint (p);
                            lastp = p;

                        }
                    }
                }
            }
        }

        // The final guide stays hidden until aboutToEnd shows it.
        guide_points [guide_points.Length - 1].gameObject.SetActive (false);
        guide_numbers [guide_points.Length - 1].gameObject.SetActive (false);

        if (generate_guide) {
            template_texture.SetPixels32 (template_colors);
            template_texture.Apply (false);
        }
    }
        
    /// <summary>
    /// Shows the wrong colour for 1.5 s, then clears the attempt and pops back to evaluation.
    /// </summary>
    private class ErrorState : DState {
        float t;
        public override void Start() {
            ShapeDrawC d = (ShapeDrawC)parent;
            d.drawing_over.color = d.wrong_color;
            t = 1.5f;
            d.bad_sound.Play();
        }
 
        public override void Update() {
            t -= Time.deltaTime;
            if(t < 0) {
                ShapeDrawC d = (ShapeDrawC)parent;
                d.drawing_over.color = d.normal_color;
                d.clearDrawing();
                d.PopState();
            }
        }
    }

    /// <summary>
    /// Tracks the stroke being traced (s_i) and whether the mouse is dragging.
    /// </summary>
    private class EvalState : DState {
        DStrokeTester tester;
        Vector2[][] points;
        int s_i;

        bool drag;

        Vector2 ap;

        Vector2 lastdp;

        public EvalState(Vector2[][] ps) {
            points = ps;
            s_i = 0;
            tester = new DStrokeTester();
            updateI();
        }

        void updateI() {
            tester.SetStroke(points[s_i]);
        }

        public override void Start ()
        {
            ShapeDrawC d = (ShapeDrawC)parent;
            d.clearDrawing();
            d.clearBase();
        }

        void end() {
            ((ShapeDrawC)parent).EndPattern();
            Debug.Log("ended");
        }

        void beginST(Vector2 np) {
            ShapeDrawC d = (ShapeDrawC)parent;
            tester.BeginStroke(np);
            d.PlayNumber(s_i);
            d.guide_points [s_i].color = d.guide_visited;
        }



        public override void Update ()
        {
            ShapeDrawC d = (ShapeDrawC)parent;
            Vector2 p = d.cvt(Input.mousePosition);
            if(drag) {
                tester.TraceStroke(p);
                d.drawing_canvas.NextStrokeF(p);

                // A stroke is accepted only if the tester reports it both valid and ended.
                // Releasing the mouse before then counts as an error.
                if(Input.GetMouseButtonUp(0) || tester.ended) {
                    if(tester.valid && tester.ended) {
                        d.pasteDrawing();
                        s_i++;
                        lastdp = p;
                        // If the button is still held, the next stroke starts at once from the
                        // same point.
                        if(Input.GetMouseButtonUp(0)) drag = false;
                        // After the last stroke, s_i equals points.Length, which is the index of
                        // the extra final guide.
                        if(s_i >= points.Length) {
                            end();
                            d.guide_points [s_i].color = d.guide_visited;
                            d.PlayNumber(s_i);
                        } else {
                            if(s_i >= points.Length - 1) d.aboutToEnd();
                            updateI();
                            if(Input.GetMouseButtonUp(0) == false) {
                                Debug.Log("next!");
                                beginST(p);
                              
                            }
                        }
                        d.clearDrawing();
                    } else {
                        // s_i is unchanged, so the same stroke must be retried after the error
                        // state.
                        drag = false;
                        d.guide_points [s_i].color = d.guide_unvisited;
                        d.PushState(new ErrorState());
                    }
                }
            } else if(Input.GetMouseButtonDown(0)) {
                drag = true;
                d.drawing_canvas.BeginStrokeF(p);
                  
                beginST(p);

                d.PlayNumber(s_i);

                // Joins the previous stroke's end to the new start on the drawing canvas.
                if(s_i > 0) {
                    d.drawing_canvas.DrawLineF(lastdp, p);
                }
                Debug.Log("begin");
            }
           
            ap = p;
            d.UpdateDrawingTexture();
        }
    }
}
