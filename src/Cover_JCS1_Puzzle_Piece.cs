/*
 * A puzzle piece shows a syllable image on its front and back faces and takes a random material at
 * start. It plays the syllable's sound when clicked. Texture and sound both come from the parent
 * loader's bank, keyed by the syllable field.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cover_JCS1_Puzzle_Piece : MonoBehaviour {
    public string syllable;

    [Header("ELEMENTS")]
    public Renderer piece;
    public Renderer syllableFront;
    public Renderer syllableBack;
    public AudioSource audioPiece;

    [Header("COLORS")]
    public Color brown;

    [Header("MATERIALS")]
    public List<Material> materialsPiece;

    private bool white;

    private void Start() {
        SetSyllable("");
        SetColorPiece();
    }

    public void SetColorPiece() {
        // Random.Range with ints excludes 6, so number is 0 to 5. Values 0 to 3 mark the piece
        // white and 4 and 5 do not. materialsPiece needs at least six entries.
        int number = Random.Range(0,6);

        switch (number) {
            case 0:
                white = true;
                break;
            case 1:
                white = true;
                break;
            case 2:
                white = true;
                break;
            case 3:
                white = true;
                break;
            case 4:
                white = false;
                break;
            case 5:
                white = false;
                break;
        }

        piece.material = materialsPiece[number];
    }

    /// <summary>
    /// Reads the flag that SetColorPiece sets; if called before it, white is still false and the
    /// text turns brown.
    /// </summary>
    public void SetColorSyllable() {
        if (!white) {
            syllableFront.material.color = syllableBack.material.color = brown;
        } else {
            syllableFront.material.color = syllableBack.material.color = Color.white;
        }
    }

    /// <summary>
    /// s is used only when the syllable field is empty; a set syllable also loads its audio clip.
    /// </summary>
    public void SetSyllable(string s) {
        string directory = "/Images/";
        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();

        Texture2D texture;
        string file = syllable;
        if (!string.IsNullOrEmpty(syllable)) {
            if (!DataController.instance.FromChile()){
                // When FromChile is false, "la" loads the image "/Images/la_latam", while its
                // sound stays "/Sounds/la".
                if (syllable == "la" || syllable == "ma" || syllable == "sa"){
                    file += "_latam";
                }
            }
            texture = loader.bank.GetAsset<Texture2D>(directory+file);
            SetAudioSyllabe();
        } else {
            texture = loader.bank.GetAsset<Texture2D>(directory+s);
        }

        syllableFront.material.mainTexture = texture;
        syllableBack.material.mainTexture = texture;
    }

    public void OnMouseDown() {
        if (audioPiece.clip != null) {
            audioPiece.Play();
        }
    }

    private void SetAudioSyllabe() {
        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
        audioPiece.clip = loader.bank.GetAsset<AudioClip>("/Sounds/"+syllable);
    }
}
