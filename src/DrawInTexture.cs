/*
 * Lets the pointer paint on a writable copy of a RawImage's texture while held, once per physics
 * step, with a round or square brush. It tells a callback object by SendMessage when drawing
 * starts, when the brush lands on pixels not yet in drawColor, and on release the percentage of
 * pixels equal to drawColor. Restore copies the source pixels back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RawImage))]
public class DrawInTexture : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    [Range(1,100)]
    public int brushSize = 10;
    public Color32 drawColor;
    public BrushType brushType = BrushType.Squared;
    public enum BrushType { Squared, Rounded };
    public FilterMode filterMode = FilterMode.Point;
    public GameObject callbackGameObject;


    [HideInInspector]
    public Texture2D t2D;

    private Texture2D srcT2D;
    private RectTransform rect;
    private int width;
    private int height;
    private Transform brush;
    public PointerEventData eventData;

    private Color32[] colorArrayBlock;
    private Color[] pixelData;
    private bool outBounds = false;

    void Awake() {
        RawImage r = GetComponent<RawImage>();
        srcT2D =  r.texture as Texture2D;
        // Paints on a copy so the source texture keeps its pixels for Restore.
        t2D = new Texture2D(srcT2D.width, srcT2D.height);
        t2D.filterMode = filterMode;
        t2D.SetPixels32(srcT2D.GetPixels32());
        t2D.Apply();
        r.texture = t2D;
        width = t2D.width;
        height = t2D.height;
        rect = r.GetComponent<RectTransform>();
        // Sizing the rect to the texture makes one local unit one pixel, which the coordinate
        // shift in FixedUpdate relies on.
        rect.sizeDelta = new Vector2(width, height);
        pixelData = t2D.GetPixels();



        // WarmUp color array
        colorArrayBlock = srcT2D.GetPixels32();
        // The block covers the whole texture, so it has enough entries for any clipped square
        // brush region.
        for (int i = 0; i < colorArrayBlock.Length; i++) {
            colorArrayBlock[i] = new Color32(drawColor.r, drawColor.g, drawColor.b, drawColor.a);
        }
    }


    public void OnPointerDown(PointerEventData ped) {
        eventData = ped;

        if (callbackGameObject != null) {
            callbackGameObject.SendMessage("DrawOnPointerDown", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnPointerUp(PointerEventData ped) {
        eventData = null;

        // Calculamos porcentaje del dibujo
        if (callbackGameObject != null) {
            callbackGameObject.SendMessage("DrawOnPointerUp", GetFillingPercent());
        }
        outBounds = false;
    }

  void FixedUpdate() {
        if (eventData == null) return;
    Vector2 pos;
    if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out pos)) return;
    if (eventData.pointerCurrentRaycast.gameObject != null) {
      // A raycast hit on an object named Block prevents painting at that point.
      if (eventData.pointerCurrentRaycast.gameObject.name.Equals("Block")) {
        return;
      }
    }

    // With a centered pivot, adding half the size moves the origin to the bottom-left pixel: in a
    // 256 by 256 image local (-128, -128) becomes pixel (0, 0).
    pos.x += width / 2;
    pos.y = height / 2 + pos.y;

    int x = (int)pos.x;
    int y = (int)pos.y;

    if ((int)pos.x > t2D.width + brushSize) {
      // outBounds stays set until pointer up, so once the pointer leaves, the rest of that stroke
      // is not painted.
      outBounds = true;
    }
    if ((int)pos.x < 1) {
      outBounds = true;
    }
    if ((int)pos.y > t2D.height + brushSize) {
      outBounds = true;
    }
    if ((int)pos.y < 1) {
      outBounds = true;
    }

    if (outBounds)
      return;

    if ((int)brushType == (int)BrushType.Rounded) {
            int distance = brushSize * brushSize;
            // Paints every pixel whose squared distance from the pointer is below brushSize
            // squared, a disc of radius brushSize.
            for (int i = x - brushSize; i < x + brushSize + 1; i++) {
                for (int j = y - brushSize; j < y + brushSize + 1; j++) {
                    if ((x - i) * (x - i) + (y - j) * (y - j) < distance)
            t2D.SetPixel(i, j, drawColor);
                }
            }
        }
        else if ((int)brushType == (int)BrushType.Squared) {
            // Centers the square on the pointer and clips it: x 2 with size 10 becomes -3, giving
            // bx 0 and bw 7.
            x -= brushSize / 2;
            y -= brushSize / 2;
            int bx = Mathf.Max(x, 0);
            int by = Mathf.Max(y, 0);
            int bw = Mathf.Min(x + brushSize, width) - bx;
            int bh = Mathf.Min(y + brushSize, height) - by;
            if (bw > 0 && bh > 0)
                t2D.SetPixels32(bx, by, bw, bh, colorArrayBlock);
        }

        // Solo si la textura es legible
        if (t2D.isReadable) {
            // Callbacks
            int gx = Mathf.Max((int)pos.x, 0);
            // The check region starts at the pointer rather than the centered square and is read
            // after painting; the first pixel not in drawColor sends one DrawOnPointerDraw
            // message.
            int gy = Mathf.Max((int)pos.y, 0);
            int gw = Mathf.Min((int)pos.x + brushSize, width) - gx;
            int gh = Mathf.Min((int)pos.y + brushSize, height) - gy;
            var color = (gw > 0 && gh > 0) ? t2D.GetPixels(gx, gy, gw, gh) : new Color[0];
            foreach (var c in color) {
                // A pixel not yet in drawColor fires the callback.
                if (!((Color32)c).Equals(drawColor)) { 
                    if (callbackGameObject != null) {
                        callbackGameObject.SendMessage("DrawOnPointerDraw", SendMessageOptions.DontRequireReceiver);
                        break;
                    }
                }
            }
      // Uploads this step's SetPixel changes to the GPU.
      t2D.Apply();
    }


        
  }

  public float GetFillingPercent() {
    Color32[] currentColors = t2D.GetPixels32();
    int total = 0;

    foreach (Color32 c in currentColors) {
      if (c.Equals(drawColor)) total++;
    }
    // Integer arithmetic truncates: 1999 matching pixels out of 4000 give 49.
    return (total * 100) / pixelData.Length;
  }

    public void Restore() {
        t2D.SetPixels32(srcT2D.GetPixels32());
        t2D.Apply();

    }

}
