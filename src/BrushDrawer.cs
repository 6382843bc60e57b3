using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BrushDrawer : MonoBehaviour, IPointerDownHandler
{
    public float baseSize = 1f;
    public float penThickness = 0.1f;
    public RawImage image;
    public RawImage imageOutline;
    public DCanvas drawingCanvas;
    protected Texture2D texture;
    private DDrawingArea area;
    public float noiseDamp = 0.5f;

    public AudioSource noise;
    public float noiseFactor = 1.5f;
    private float noiseV = 0;

    public Texture2D testTexture;
    [HideInInspector]
    public ToolBar toolBar;

    public float shapeDarkness = 0.5f;

    bool started;

    public System.Action onDrawingComplete;
    public System.Action onError;


    private float penSize = 0.03f;
    private Color drawingColor;
    public bool isDrawing = false;

    public bool canDraw = true;


    /// <summary>
    /// Runs Init first so the pen size can be set before Start; the value only takes effect at the
    /// next pointer down, when the pen is rebuilt.
    /// </summary>
    public void SetPenSize(float w)
    {
        Init();
        penSize = w;
    }

    /// <summary>
    /// The started flag makes every later call a no-op, so Start, SetPenSize, PrepareDrawing and
    /// StartDrawing can all call it safely in any order.
    /// </summary>
    public void Init()
    {
        if (started) return;

        canDraw = true;
        started = true;

        area = new DDrawingArea();
        area.SetRectTransform(image.GetComponent<RectTransform>());

        texture = new Texture2D(area.canvasWidth, area.canvasHeight, TextureFormat.ARGB32, false);
        drawingCanvas = new DCanvas();
        drawingCanvas.Resize(area.canvasWidth, area.canvasHeight);
        drawingCanvas.InitHistory();

        // The initial pen is a fraction of the canvas, e.g. a 512-wide canvas with penThickness
        // 0.1 gives a 51-pixel pen.
        drawingCanvas.pen = new DPen((int)(area.canvasWidth * penThickness), (int)(area.canvasHeight * penThickness), 1);
        drawingCanvas.pen_color = new Color32(0, 0, 0, 255);

        image.texture = texture;
    }

    public void GoDraw()
    {

    }

    /// <summary>
    /// Unlike StartDrawing, this also wipes the pixels and resets history.
    /// </summary>
    public void PrepareDrawing(Texture2D outline)
    {
        Init();
        imageOutline.texture = outline;
        Clear();
    }
    public void StartDrawing(Texture2D outline)
    {
        Init();
        imageOutline.texture = outline;
    }

    public float progress
    {
        get
        {
            return drawingCanvas.getEval ();
        }
    }

    public Color color
    {
        set
        {
            image.color = drawingColor = value;
        }
    }

    void Start()
    {
        Init();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pen width is canvasWidth * penSize * baseSize truncated, e.g. 512 * 0.03 * 1 = 15.36
        // becomes 15.
        Vector2 mousePosOriginal = area.Screen2Canvas(Input.mousePosition);
        if (!canDraw) return;
        drawing = true;

        drawingCanvas.pen = new DPen((int)(area.canvasWidth * penSize * baseSize), (int)(area.canvasHeight * penSize * baseSize), 1);
        // Saves the canvas state before the stroke starts.
        drawingCanvas.SaveState();
        drawingCanvas.BeginBrushStrokeF(mousePosOriginal);
    }

    public bool drawing;
    Vector2 lastMousePos;

    void Update()
    {
        Vector2 mousePosOriginal = area.Screen2Canvas(Input.mousePosition);
        if (drawing)
        {
            // noiseV keeps the largest per-frame movement in canvas units, reset to 0 if it is NaN
            // or infinite and capped at 2.
            var vec = mousePosOriginal - lastMousePos;
            noiseV = Mathf.Max(noiseV, vec.magnitude);
            if (float.IsInfinity(noiseV) || float.IsNaN(noiseV))
            {
                noiseV = 0f;
            }

            if (noiseV > 2)
            {
                noiseV = 2;
            }

            drawingCanvas.NextBrushStrokeF(mousePosOriginal);
            // The frame where the button is released still adds one stroke point before drawing
            // stops.
            if (Input.GetMouseButtonUp(0)) drawing = false;
        }
        // Updated even when not drawing, so a new stroke's first delta is measured from the
        // previous frame.
        lastMousePos = mousePosOriginal;

        UpdateTexture();
    }

    void FixedUpdate()
    {
        // Decay example: noiseV 2, damp 0.5, factor 1.5 gives volume 1, then 0.75 on the next
        // step.
        noiseV *= noiseDamp;
        noise.volume = Mathf.Min(1, noiseV * noiseFactor);
    }

    public void UpdateTexture()
    {
        texture.SetPixels32(drawingCanvas.pixels);
        texture.Apply(false);
    }

    public void Clear()
    {
        // Fills with transparent black, then uploads it and resets history so earlier states are
        // dropped.
        for (int i = 0; i < drawingCanvas.pixels.Length; i++) drawingCanvas.pixels[i] = new Color32(0, 0, 0, 0);
        UpdateTexture();
        drawingCanvas.InitHistory();
    }
}
