/*
 * Sizes a set of RectTransforms to the root canvas at start, taking the screen orientation into
 * account. It then notifies the listed objects and, in landscape only, rescales chosen rects.
 * Orientation comes from DataController's width and height after UIViewsController refreshes them,
 * so both instances must exist. Resize does nothing while UIViewsController has no instance. Awake
 * prepares rootCanvas and the default container before Start resizes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpecialContainer : MonoBehaviour
{
    [SerializeField]
    public List<ScaleRectItem> scaleRectItems = new List<ScaleRectItem>();

    public List<RectTransform> containers = new List<RectTransform>();

    /// <summary>
    /// Each of these receives the "OnScreenResized" message with the orientation, after the
    /// containers are resized.
    /// </summary>
    public List<GameObject> onResizeCallbackGameObjects = new List<GameObject>();

    public bool noResizeW = false;
    public bool noResizeH = false;

    public enum ORIENTATION_SCREEN
    {
        landscape,
        portrait,
        squared
    }

    RectTransform rootCanvas;

    int prevSize = 0;

    /// <summary>
    /// Landscape scaling for one rect. fitWidth and fitHeight pick the formula. When neither is
    /// set, a non-zero customScale replaces the default of one. customMultiplier then multiplies
    /// the result.
    /// </summary>
    [System.Serializable]
    public class ScaleRectItem
    {
        public RectTransform rect;
        public bool fitWidth;
        public bool fitHeight;
        public Vector2 customScale;
        public float customMultiplier = 1;
    }

    public void Awake()
    {
        // The root object's RectTransform provides the canvas size. If it has none, ResizeUI falls
        // back to DataController's width and height.
        rootCanvas = transform.root.GetComponent<RectTransform>();
        // With no containers set in the inspector, this object's own rect is resized.
        if (containers.Count == 0)
        {
            RectTransform rt = GetComponent<RectTransform>();
            if (rt != null)
            {
                containers.Add(rt);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        Resize();
    }

    /// <summary>
    /// Gets the orientation.
    /// </summary>
    /// <returns>The orientation.</returns>
    public ORIENTATION_SCREEN GetOrientation()
    {
        // The device size is refreshed before width and height are compared. Equal sides give
        // squared.
        UIViewsController.instance.ReviewSizeDevice();

        ORIENTATION_SCREEN orientationCurr = ORIENTATION_SCREEN.squared;

        if (DataController.instance.width > DataController.instance.height)
        {
            orientationCurr = ORIENTATION_SCREEN.landscape;
        }
        else if (DataController.instance.height > DataController.instance.width)
        {

            orientationCurr = ORIENTATION_SCREEN.portrait;
        }

        return orientationCurr;
    }

    /// <summary>
    /// Resizes the U.
    /// </summary>
    /// <param name="container">Container.</param>
    /// <param name="canvas">Canvas.</param>
    public void ResizeUI(List<RectTransform> container, RectTransform canvas = null, bool noResizeW = false, bool noResizeH = false)
    {
        float sizeX = canvas != null ? canvas.rect.width : DataController.instance.width;
        float sizeY = canvas != null ? canvas.rect.height : DataController.instance.height;

        ORIENTATION_SCREEN orientationCurr = GetOrientation();

        switch (orientationCurr)
        {
            case ORIENTATION_SCREEN.landscape:
                // Landscape width is divided by 2.5: a 1920 by 1080 canvas gives containers 768 by
                // 1080. Portrait and squared keep the full size.
                sizeX /= 2.5f;
                break;
            case ORIENTATION_SCREEN.portrait:
                break;
        }

        if (canvas != null)
        {
            Debug.Log(orientationCurr + ": " + sizeX + " x " + sizeY + " : " + canvas.rect.height);
        }
        else
        {
            Debug.Log(orientationCurr + ": " + sizeX + " x " + sizeY);
        }
        foreach (RectTransform rect in container)
        {
            // With noResizeW or noResizeH, the rect keeps its current width or height instead of
            // the canvas-derived one.
            sizeX = noResizeW ? rect.rect.width : sizeX;
            sizeY = noResizeH ? rect.rect.height : sizeY;

            rect.sizeDelta = new Vector2(sizeX, sizeY);
            // All three position properties are zeroed so the rect ends up with no offset from its
            // anchors.
            rect.localPosition = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
            rect.anchoredPosition3D = Vector3.zero;

            Debug.Log("<View Manager> ResizeUI() " + rect.name + " Resized to " + rect.sizeDelta);
        }
    }

    /// <summary>
    /// Resize this instance.
    /// </summary>
    private void Resize()
    {
        if (UIViewsController.instance != null)
        {
            ORIENTATION_SCREEN ori = GetOrientation();
            ResizeUI(containers, rootCanvas, noResizeW: noResizeW, noResizeH: noResizeH);
            foreach (var view in onResizeCallbackGameObjects)
            {
                view.SendMessage("OnScreenResized", ori);
            }

            // Only landscape changes item scales. In other orientations, existing scales are left
            // as they are.
            if (ori == ORIENTATION_SCREEN.landscape)
            {
                foreach (ScaleRectItem item in scaleRectItems)
                {
                    Vector3 scale = Vector3.one;
                    if (item.customScale != Vector2.zero)
                    {
                        scale = item.customScale;
                    }

                    float sw = (float)Screen.width;
                    float sh = (float)Screen.height;
                    // For a 1920 by 1080 screen, sw / (sw + sh) is about 0.64 and sh / (sw + sh)
                    // about 0.36. Both flags give 0.64 by 0.36, fitWidth alone gives 0.64 on both
                    // axes, and fitHeight alone gives 0.36 on both axes.
                    if (item.fitWidth && item.fitHeight)
                    {
                        scale.x = sw / (sw + sh);
                        scale.y = sh / (sw + sh);
                    }
                    else if (item.fitWidth)
                    {
                        scale.x = sw / (sw + sh);
                        scale.y = sw / (sw + sh);
                    }
                    else if (item.fitHeight)
                    {
                        scale.x = sh / (sw + sh);
                        scale.y = sh / (sw + sh);
                    }

                    Vector3 newScale = new Vector3(scale.x * item.customMultiplier, scale.y * item.customMultiplier, 1);

                    // For a rect carrying a UIHandMove, the scale goes to its handToMove transform
                    // instead. Any x scale above 0.5 is replaced there by a uniform half scale.
                    UIHandMove handmover = item.rect.GetComponent<UIHandMove>();
                    if (handmover != null)
                    {
                        if (newScale.x > 0.5f)
                        {
                            newScale = Vector3.one / 2;
                        }
                        handmover.handToMove.localScale = newScale;
                    }
                    else
                    {
                        item.rect.localScale = newScale;
                    }
                }
            }
        }
    }
}
