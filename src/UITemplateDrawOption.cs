/*
 * Handles a tap on one template choice in the drawing menu by handing a texture to mainScript and
 * switching the visible panels. mainScript.indexCanvas records how deep the menu is. BeginPaint
 * reads that depth to pick the panel to hide, then starts mainScript's PlayLetsPaint coroutine.
 * The texture comes from SetTemplateSingle or SetTemplateSingleFromFolder, which must run before a
 * SINGLE_DRAW touch.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITemplateDrawOption : MonoBehaviour
{
    public TypeTemplateOption type;
    public Image image;
    [HideInInspector]
    public string idImage;
    [HideInInspector]
    public Challenge_VIS_KIN_1_Master_Pieces mainScript;

    private Texture texture;

    /// <summary>
    /// Touch this instance.
    /// </summary>
    public void Touch()
    {
        switch (type)
        {
            case TypeTemplateOption.NEW:
                // NEW starts from a single fully transparent pixel as a blank template.
                Texture2D textureEmpty = new Texture2D(1, 1, TextureFormat.ARGB32, false, false);
                textureEmpty.SetPixels32(new Color32[]
                {
                    new Color32(0,0,0,0)
                });
                textureEmpty.Apply();

                mainScript.SetCurrentTemplate(textureEmpty);
                BeginPaint();
                // This is incremented after BeginPaint, so BeginPaint still sees the old depth.
                mainScript.indexCanvas++;
                break;

            case TypeTemplateOption.SINGLE_DRAW:
                if (mainScript.indexCanvas == 1)
                {
                    mainScript.indexCanvas++;
                }

                mainScript.SetCurrentTemplate(texture);
                BeginPaint();
                break;

            case TypeTemplateOption.FOLDER_DRAW:
                // FOLDER_DRAW needs a UITemplateDrawOptionFolder on the same object. It builds
                // that folder's option list and swaps the selector group for the folder group.
                mainScript.folderSelected = this.GetComponent<UITemplateDrawOptionFolder>();
                mainScript.CreateFolderOptionSelector();
                mainScript.ShowTemplateSelector(mainScript.canvasGroupSelector, false);
                mainScript.ShowTemplateSelector(mainScript.canvasGroupFolder, true);
                mainScript.indexCanvas++;
                mainScript.buttonBack.SetActive(true);
                break;
        }

        Debug.Log(" = mainScript.indexCanvas " + mainScript.indexCanvas);
    }

    /// <summary>
    /// Begins the paint.
    /// </summary>
    public void BeginPaint()
    {
        Debug.Log(" = BeginPaint() " + mainScript.indexCanvas);
        mainScript.buttonBack.SetActive(true);
        // Depth 0 hides the top-level selector, depth 1 or 2 hides the folder group, and any other
        // value hides nothing.
        switch (mainScript.indexCanvas)
        {
            case 0:
                mainScript.ShowTemplateSelector(mainScript.canvasGroupSelector, false);
                break;
            case 1:
                mainScript.ShowTemplateSelector(mainScript.canvasGroupFolder, false);
                break;
            case 2:
                mainScript.ShowTemplateSelector(mainScript.canvasGroupFolder, false);
                break;
        }

        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(mainScript.PlayLetsPaint());
    }
    
    /// <summary>
    /// Sets the template single.
    /// </summary>
    public void SetTemplateSingle()
    {
        // The sprite and the texture are loaded from the same path, so the thumbnail and the
        // painted template match.
        var t = this.mainScript.vfs.Get<Sprite>("Images/" + idImage, true);
        image.sprite = t;
        texture = this.mainScript.vfs.Get<Texture>("Images/" + idImage, true);

    }

    /// <summary>
    /// Sets the template single from folder.
    /// </summary>
    /// <param name="folder">Folder.</param>
    public void SetTemplateSingleFromFolder(FolderDrawOption folder)
    {
        // NA leaves the image and the texture as they were.
        if (folder.Equals(FolderDrawOption.NA))
        {
            return;
        }

        image.sprite = this.mainScript.vfs.Get<Sprite>("Images/" + folder.ToString() + "/" + idImage, true);

        texture = this.mainScript.vfs.Get<Texture>("Images/" + folder.ToString() + "/" + idImage, true);

    }
}
