/*
 * Draws a word as a centred row of tiles and highlights the current character. SetWord rebuilds
 * the tiles and colours the first one; each Advance greys the current tile and colours the next.
 * The tile colour comes from the challenge name: numbers by digit, shapes via
 * GetNumberSegmentShape, anything else by letter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Chall2Word : MonoBehaviour
{
    public GameObject tmpl;

    RawImage[] imgs;

    string wd;
    int cc;

    /// <summary>
    /// Dims the current tile to opaque grey and colours the next one; after the last character
    /// nothing further is coloured.
    /// </summary>
    public void Advance()
    {
        imgs[cc].color = new Color(0.5f, 0.5f, 0.5f, 1);

        cc++;
        if(cc < imgs.Length)
        {
            if(ChallengeController.instance.challengePlayed.Contains("Numbers")){
                imgs[cc].color = WelveLorInfo.GetNumberColorInCube( wd[cc].ToString() );
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shape")){
                // Each character is parsed as a single digit, so shape words must contain only the
                // characters 0 to 9.
                imgs[cc].color = WelveLorInfo.GetNumberColorInCube( WelveLorInfo.GetNumberSegmentShape(int.Parse(wd[cc].ToString())) );
            }
            else{
                imgs[cc].color = WelveLorInfo.GetLetterColorInCube(wd[cc]);
            }
        }
    }

    /// <summary>
    /// s must be non-empty, because the tile at index 0 is coloured unconditionally at the end.
    /// </summary>
    public void SetWord(string s)
    {
        wd = s;
        cc = 0;

        // Tiles left from an earlier word are destroyed before the new row is built.
        if(imgs != null)
        {
            for(var zz = 0; zz < imgs.Length; zz++)
            {
                Destroy(imgs[zz].gameObject);
            }
        }

        imgs = new RawImage[s.Length];

        RectTransform rr = gameObject.GetComponent<RectTransform>();

        float hh = rr.rect.height;
        // Keeps 80% of the height, so a height of 100 allows tiles of at most 80.
        hh = hh - (hh * 20) / 100; // Para que queden las letras con un margen de arriba y abajo

        float ww = rr.rect.width;

        float cw = ww / s.Length;

        float nw = 0;

        // Tile side is the smaller of width per character and the reduced height, which keeps
        // tiles square.
        if (cw <= hh)
        {
            nw = cw;
        }
        else
        {
            nw = hh;
        }

        float rowWidth = s.Length * nw;
        // For example, width 400, height 100 and a 2-letter word give nw 80, a row width of 160
        // and offset 120, so the tiles are placed at x 200 and 280.
        float offset = (ww - rowWidth) / 2;

        for (var i = 0; i < s.Length; i++)
        {
            GameObject cp = Instantiate(tmpl);
            string lt = WelveLorInfo.ReviewLetterAcent(s[i]).ToString();

            // An Ñ, in either case, gets the object name "NN".
            if (string.Equals(lt, "Ñ", StringComparison.OrdinalIgnoreCase))
            {
                lt = "NN";
            }

            cp.name = lt;

            RectTransform rt = cp.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(nw, nw);

            offset += nw;
            rt.anchoredPosition = new Vector2(offset, -3);
            cp.SetActive(true);

            imgs[i] = cp.GetComponent<RawImage>();

            string spriteName = "";

            if (WelveLorInfo.instance.LANGUAGE_APP == "ES" && lt[0] == 'Ñ' )
            {
                spriteName = "NN";
            }
            else
            {
                spriteName = lt;
            }

            // For other challenge names the template's texture is left in place.
            if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
               
                imgs[i].texture = ABManager.GetInstance().GetAsset<Texture>(spriteName); 
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {

                imgs[i].texture = ABManager.GetInstance().GetAsset<Texture>(spriteName);
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Uppercase"))
            {

                imgs[i].texture = ABManager.GetInstance().GetAsset<Texture>(spriteName);
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Lowercase"))
            {

                imgs[i].texture = ABManager.GetInstance().GetAsset<Texture>(spriteName);
            }

            cp.transform.SetParent(transform, false);

            // Tiles not yet reached show half-transparent grey.
            imgs[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            imgs[cc].color = WelveLorInfo.GetNumberColorInCube(wd[cc].ToString());
        }
        else if (ChallengeController.instance.challengePlayed.Contains("Shape"))
        {
            imgs[cc].color = WelveLorInfo.GetNumberColorInCube(WelveLorInfo.GetNumberSegmentShape(int.Parse(wd[cc].ToString())));
        }
        else
        {
            imgs[cc].color = WelveLorInfo.GetLetterColorInCube(wd[cc]);
        }
    }
}
