/*
 * One floating paper spawned by the generator: it grows from zero scale, lives ten seconds and
 * then destroys itself. The generator calls SetTextureLetter or SetTextureNumber to set letter and
 * type, which pick the texture and the spoken clip. A click plays that clip through the
 * generator's source, then a correct or wrong effect a second later, and tells the shared grid
 * about the letter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Cover_TLN1_Paper : MonoBehaviour {

    public Renderer letterFront;
    public Renderer letterBack;
    public Renderer numberFront;
    public Renderer numberBack;

    public string letter;
    public string type;

    [HideInInspector] public Cover_TLN1_PaperGenerator generator;
    /// <summary>
    /// Static, so the grid found by the first clicked paper is reused by every later paper.
    /// </summary>
    [HideInInspector] public static Cover_TLN1_Grid grid;

    private AudioClip clip;
    private float scale;
    private float TIME_LIFE = 10.0f;

    // Use this for initialization
    void Start () {
        StartCoroutine(DestroyPaper());
    }

    // Update is called once per frame
    void Update () {
        // Grows 5 units per second on each axis; from the zero scale set by the generator it
        // passes 20 after about four seconds and stops.
        if (scale <= 20f)
        {
            this.transform.localScale = this.transform.localScale + new Vector3(5f, 5f, 5f) * Time.deltaTime;
            scale = this.transform.localScale.x;
        }
    }

    void OnMouseDown()
    {
        if (generator != null)
        {
            if(generator.audio != null)
            {
                generator.audio.clip = clip;
                generator.audio.Play();

                //add audioeffect for success or eror
                if (type == "lower"){
                    // Only "lower" papers count as correct; number papers get the wrong effect.
                    generator.audioEffect.clip = generator.clipCorrect;
                }
                else
                {
                    generator.audioEffect.clip = generator.clipWrong;
                }
                //Play sound in other after 1 second
                generator.audioEffect.PlayDelayed(1f);
            }
          
            if(grid == null)
            {
                // The grid is looked up by the name of the instantiated canvas, and stays null if
                // no such object exists.
                GameObject gridGlobal = GameObject.Find("UICover_tln1_canvas(Clone)");
                if(gridGlobal != null)
                {
                    grid = gridGlobal.GetComponent<Cover_TLN1_Grid>();
                }
            }

            if (type == "lower")
            {
                if (grid != null){
                    grid.ActiveLower(letter);
                }
            }

            //check if full aeiou in canvas
            if(grid != null)
            {
                // Called for numbers too; the grid ignores anything that is not a vowel.
                grid.ReviewIfFinish(letter);
            }
        }
    }

    IEnumerator DestroyPaper()
    {
        yield return new WaitForSeconds(TIME_LIFE);
        Destroy(gameObject);
    }

	public void SetTextureLetter(string l, string t) {
        // letter and type are set before LoadClip and GetTexture because both read them.
        letter = l;
        type = t;
        LoadClip();

        letterFront.material.mainTexture = letterBack.material.mainTexture = GetTexture(l);
    }

    public void SetTextureNumber(string l, string t)
    {
        letterFront.gameObject.SetActive(false);
        letterBack.gameObject.SetActive(false);
        numberFront.gameObject.SetActive(true);
        numberBack.gameObject.SetActive(true);

        letter = l;
        type = t;
        LoadClip();

        numberFront.material.mainTexture = numberBack.material.mainTexture = GetTexture(l);
    }

    Texture GetTexture(string l)
    {
        Texture texture = null;
        string region = "";

        if (DataController.instance.FromMX()) region = "_mx";
        else if (DataController.instance.FromCO())  region = "_co";

        if (type == "lower") {
            // For "lower" and "a" in MX this builds
            // "activity_trace_letter_cursive_fill_lowercase_a_mx"; numbers use the digit itself as
            // the asset name, and any other type yields null.
            texture = ABManager.GetInstance().GetAsset<Texture>("activity_trace_letter_cursive_fill_" + type + "case_" + l + region);
        } else if (type == "number") {
            texture = ABManager.GetInstance().GetAsset<Texture>(l);
        }

        return texture;
    }

    void LoadClip()
    {
        if (type == "lower"){
            clip = new Experience().GetAudioClipTeacherLetter(letter.ToUpper());
        }
        else if (type == "number"){
            clip = new Experience().GetAudioClipTeacherNumber(letter.ToUpper());
        }
        
        if(clip == null) Debug.LogError("<error> - NOT CLIP " + letter);
    }
}
