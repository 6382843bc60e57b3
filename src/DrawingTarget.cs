/*
 * Projects a rectangle of size units, lying in this object's local XZ plane, onto the screen; once
 * all four corners are inside the camera view it grabs the rendered frame into a texture. It hands
 * that texture to the chosen renderers of baseObj, with a projection matrix and the corners in 0–1
 * screen units. Update drives this: after the object has been enabled for over 2 seconds it starts
 * the Capture coroutine once, and disabling resets the timer, hides baseObj and allows a new
 * capture. SetObject must run first so targetRenderers is filled.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class DrawingTarget : MonoBehaviour
{

    private Renderer[] targetRenderers;

    public GameObject baseObj;

    public string materialNameFilter; 

    private bool objectEnabled;
    /// <summary>
    /// Seconds elapsed since the object was enabled; reset to 0 whenever it is disabled.
    /// </summary>
    private float ctime;

    private bool captured;

    private Texture2D capturedTexture;

   

    /// <summary>
    /// Pixel positions of the rectangle's corners; the depth returned by WorldToScreenPoint is
    /// dropped when stored as Vector2.
    /// </summary>
    Vector2[] corners = new Vector2[4];
    public Camera cam;

    public Vector2 size;


    public void EnableObject()
    {
        objectEnabled = true;
    }


    public void DisableObject()
    {
        objectEnabled = false;
    }

    public void SetObject(GameObject ob)
    {
        baseObj = ob;
        // Keeps only renderers whose material name contains materialNameFilter; these are the ones
        // Capture feeds.
        targetRenderers = baseObj.GetComponentsInChildren<Renderer>().Where(r => r.material.name.IndexOf(materialNameFilter) != -1 ).ToArray();

        baseObj.SetActive(false);
    }


    void Start()
    {
        if (baseObj)
            SetObject(baseObj);
     
    }


    IEnumerator Capture()
    {
        // Waits for the end of the frame so ReadPixels copies the finished image; baseObj is still
        // inactive here, so the grabbed frame does not show it.
        yield return new WaitForEndOfFrame();

        if (capturedTexture)
            Destroy(capturedTexture);
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        capturedTexture = texture;
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        baseObj.SetActive(true);


        Matrix4x4 unprojectMatrix = GL.GetGPUProjectionMatrix(cam.projectionMatrix, false) * cam.worldToCameraMatrix * transform.localToWorldMatrix;

        foreach (var rend in targetRenderers)
        {
            rend.material.mainTexture = texture;

            rend.material.SetMatrix("_UM", unprojectMatrix);

            // Corners are divided by the camera's pixel size, e.g. (480, 270) on a 960×540 camera
            // becomes (0.5, 0.5); corners 0 and 1 go here, 2 and 3 go into _BRBL.
            rend.material.SetVector("_TLTR", new Vector4(corners[0].x / (float)cam.pixelWidth, corners[0].y / (float)cam.pixelHeight, corners[1].x / (float)cam.pixelWidth, corners[1].y / (float)cam.pixelHeight));
            rend.material.SetVector("_BRBL", new Vector4(corners[2].x / (float)cam.pixelWidth, corners[2].y / (float)cam.pixelHeight, corners[3].x / (float)cam.pixelWidth, corners[3].y / (float)cam.pixelHeight));
        }

        Debug.Log("Capturedd!!!!");

    }

    public void UpdateCapture()
    {
        Debug.Log("Awaking!");

    }


    bool OnScreen(Vector2 p)
    {
        return p.x > 0 && p.x < cam.pixelWidth && p.y > 0 && p.y < cam.pixelHeight;
    }


    // Update is called once per frame
    void Update()
    {

        if (!baseObj)
            return;

        if (cam == null)
            cam = Camera.main;

        if (objectEnabled)
        {
            ctime += Time.deltaTime;

            if (!captured && ctime > 2f)
            {
                Debug.Log("trying capture");

                // Screen coordinates of the target corners
                corners[0] = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(-size.x * 0.5f, 0, -size.y * 0.5f)));
                corners[1] = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(size.x * 0.5f, 0, -size.y * 0.5f)));
                corners[2] = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(size.x * 0.5f, 0, size.y * 0.5f)));
                corners[3] = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(-size.x * 0.5f, 0, size.y * 0.5f)));

                if(OnScreen(corners[0]) && OnScreen(corners[1]) && OnScreen(corners[2]) && OnScreen(corners[3])){
                    Debug.Log("Capture!!!!");
                    StartCoroutine(Capture());
                    captured = true;
                }
              
            }
        } else {
            ctime = 0;

            baseObj.SetActive(false);

            captured = false;
        }
    }


    void OnDrawGizmos()
    {

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, new Vector3(size.x * transform.lossyScale.x, 0, size.y * transform.lossyScale.z));

    }
}
