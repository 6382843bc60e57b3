/*
 * Lets the user paint with the mouse onto a texture shown in a RawImage, with the pixel buffer
 * held by a DCanvas. InitCanvas sizes both to the element's screen rect on first use, either from
 * the Start coroutine one frame after startup or from SetTemplate. Each Update maps the mouse into
 * 0..1 coordinates over that rect and draws a line from the last point, copying the buffer into
 * the texture only when the pointer moved. A stroke can begin only inside the rect, but once it
 * has begun it follows the pointer anywhere. Clear and Fill rewrite the buffer and push it to the
 * texture at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrawingCanvas : MonoBehaviour, IPointerDownHandler, IEventSystemHandler {

	public RawImage imageView;

	private DCanvas drawing_canvas;

	public  float penThickness;
    public Color penColor;
	public bool locked = false;

	public System.Action onStrokeStart;
	public  System.Action onStrokeEnd;

	private int width;
	private int height;

	private Texture2D drawing_texture;

	private bool drawing;
	private Vector3 previous_point;

	private bool clicked;

	public void Clear () {

		drawing_canvas.Clear();

		drawing_texture.SetPixels32 (drawing_canvas.pixels);

		drawing_texture.Apply (false);
	}

    public void SetTemplate(Texture2D template)
    {
        InitCanvas();
        drawing_canvas.createTester(template);
    }

    public void Fill()
    {
        for(int i = 0; i < drawing_canvas.pixels.Length; i++)
        {
            drawing_canvas.pixels[i] = new Color32(drawing_canvas.pen_color.r, drawing_canvas.pen_color.g, drawing_canvas.pen_color.b, drawing_canvas.vali_color[i].a);
        }
        drawing_texture.SetPixels32(drawing_canvas.pixels);

        drawing_texture.Apply(false);
    }

    public float GetProgress()
    {
        return drawing_canvas.getEval();
    }

	void InitCanvas()
	{
		if (drawing_canvas == null)
		{
			var rt = GetComponent<RectTransform>();
			var rect = SceneUtils.ComputeScreenRect(GetComponent<RectTransform>());

			width = (int)rect.width;
			height = (int)rect.height;

			drawing_texture = new Texture2D(width, height, TextureFormat.RGBA32, false);

			drawing_canvas = new DCanvas();
			drawing_canvas.Resize(width, height);
			// Pen size is a fraction of the canvas size: with a 400 by 300 rect and penThickness
			// 0.05, the pen is 20 by 15 pixels.
			drawing_canvas.pen = new DPen((int)(width*penThickness), (int)(height*penThickness), 1.0f);

			drawing_canvas.pen_color = penColor;
			imageView.texture = drawing_texture;
			
		}
	}

	System.Collections.IEnumerator Start()
	{

		yield return null;
		InitCanvas ();
	}

	void Update () 
	{
		if (!locked && drawing_canvas != null)
		{
			bool process_click = false;

			var rect = SceneUtils.ComputeScreenRect(GetComponent<RectTransform>());
			Vector2 point = new Vector2(
				(Input.mousePosition.x-rect.x)/rect.width,
				(Input.mousePosition.y-rect.y)/rect.height);
            
			if (drawing)
			{
				drawing_canvas.DrawLineF(previous_point, point);

				// The texture is re-uploaded only if the pointer moved more than half a pixel on
				// either axis. With width 400, that threshold is 0.5/400 = 0.00125 in normalized
				// units.
				process_click = (Mathf.Abs(point.x - previous_point.x) > 0.5f / width) 
					|| (Mathf.Abs(point.y - previous_point.y) > 0.5f / height);
                
				if  (Input.GetMouseButtonUp (0))
				{
					drawing = false;

					if (onStrokeEnd != null) onStrokeEnd ();
				}

			}
			else if (Input.GetMouseButtonDown(0) && point.x >= 0 && point.x <= 1 && point.y >= 0 && point.y <= 1)
			{
				if (onStrokeStart != null) onStrokeStart ();
				drawing_canvas.DrawLineF(point, point);
				drawing = true;
				process_click = true;
			}


			previous_point = point;

			if (process_click)
			{
				drawing_texture.SetPixels32 (drawing_canvas.pixels);
				drawing_texture.Apply (false);

			}

		}

		clicked = false;
	}

	public void OnPointerDown (PointerEventData eventData) 
	{
		clicked = true;
	}
}
