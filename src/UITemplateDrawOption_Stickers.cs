/*
 * One entry of a template picker. Tapping it starts either a blank drawing or a drawing over the
 * texture loaded by SetTemplateSingle or SetTemplateSingleFromFolder. Touch hands the template to
 * the shared challenge script, adjusts its indexCanvas and calls BeginPaint. BeginPaint passes the
 * picker panel matching indexCanvas to ShowTemplateSelector, says the template's name and starts
 * the save reminder coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITemplateDrawOption_Stickers : MonoBehaviour
{
	public TypeTemplateOption type;
	public Image image;
	public Text text;
    [HideInInspector]
    public string idImage;
    [HideInInspector]
    public Challenge_VIS_NAT_Stickers_Histories_1 mainScript;
    [HideInInspector]
    public string slugEnvironment;
    private Button m_button;
    private Texture texture;

    void Awake()
    {
        this.m_button = this.GetComponent<Button>();
        this.m_button.onClick.AddListener(() => this.Touch());
    }

    public void Touch()
    {
        switch (this.type)
        {
            case TypeTemplateOption.NEW:
            {
                // A 1x1 fully transparent texture stands for an empty page.
                Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false, false);
                t.SetPixels32(new Color32[] { new Color32(0, 0, 0, 0) });
                t.Apply();

                this.mainScript.SetCurrentTemplate(t);
                this.BeginPaint();
                // Raised after BeginPaint, so BeginPaint still sees the old index when choosing
                // the panel.
                this.mainScript.indexCanvas++;
            } break;
            case TypeTemplateOption.SINGLE_DRAW:
            {
                // Moves index 1 to 2 before BeginPaint; both values pass the folder panel there.
                if (this.mainScript.indexCanvas == 1)
                {
                    this.mainScript.indexCanvas++;
                }

                // All three activity slugs make the same call; any other slug marks no card
                // option.
                if (this.mainScript.slug.Equals(Challenge_VIS_NAT_Stickers_Histories_1.ActivitySlug.VIS_NAT_Stickers_Histories_1))
                {
                    ChallengeController.instance.SetOptionInCard(this.slugEnvironment.ToLower(), true, this.mainScript.currentAC);   
                }
                else if (this.mainScript.slug.Equals(Challenge_VIS_NAT_Stickers_Histories_1.ActivitySlug.VIS_NAT_Stickers_Histories_2))
                {
                    ChallengeController.instance.SetOptionInCard(this.slugEnvironment.ToLower(), true, this.mainScript.currentAC);  
                }
                else if (this.mainScript.slug.Equals(Challenge_VIS_NAT_Stickers_Histories_1.ActivitySlug.VIS_NAT_Stickers_Histories_3))
                {
                    ChallengeController.instance.SetOptionInCard(this.slugEnvironment.ToLower(), true, this.mainScript.currentAC); 
                }

                // texture stays null until one of the SetTemplateSingle methods has run.
                this.mainScript.SetCurrentTemplate(this.texture);
                this.BeginPaint();
            } break;
        }
        
        Debug.Log("<challenge> - mainScript.indexCanvas " + this.mainScript.indexCanvas);
    }
    
    public void BeginPaint()
    {
        Debug.Log("<challenge> - BeginPaint() " + this.mainScript.indexCanvas);

        this.mainScript.buttonBack.SetActive(true);

        switch (this.mainScript.indexCanvas)
        {
            // Index 0 passes the selector group and 1 and 2 the folder group, each with false;
            // other values make no call.
            case 0: {
                this.mainScript.ShowTemplateSelector(this.mainScript.canvasGroupSelector, false);
            } break;
            
            case 1: {
                this.mainScript.ShowTemplateSelector(this.mainScript.canvasGroupFolder, false);
            } break;
            
            case 2: {
                this.mainScript.ShowTemplateSelector(this.mainScript.canvasGroupFolder, false);
            } break;
        }

        
        // Strips the path prefix and every "_1": "enviroments/template_forest_1" gives "forest",
        // but "enviroments/template_x_10" gives "x0".
        this.mainScript.PlayTemplateName(this.idImage.Replace("enviroments/template_", "").Replace("_1", ""));
        // The coroutine runs on this option, so it stops if this object is disabled.
        StartCoroutine(this.mainScript.PlayRememberSave());
    }
    
    public void SetTemplateSingle()
    {
        this.image.sprite = this.mainScript.vfs.Get<Sprite>("Images/" + this.idImage);
        this.texture = this.mainScript.vfs.Get<Texture>("Images/" + this.idImage);
    }
    
    public void SetTemplateSingleFromFolder(FolderDrawOption folder)
    {
        // NA loads nothing, keeping any earlier sprite and texture.
        if (folder.Equals(FolderDrawOption.NA)) { return; }
        
        this.image.sprite = this.mainScript.vfs.Get<Sprite>("Images/" + folder.ToString() + "/" + this.idImage);
        this.texture = this.mainScript.vfs.Get<Texture>("Images/" + folder.ToString() + "/" + this.idImage);
    }
}
