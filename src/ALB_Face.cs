/*
 * Drives one falling word card in the flock game. Init gives it a random color, an optional
 * picture and localized text, Show drops it in at a random x ahead of the camera, and Update
 * slides it toward the player. A bird hitting the card calls Triggered, which plays feedback and
 * then hides the card. A card that slips past reports the outcome itself, so missing a bad card
 * counts as correct.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ALB_Face : MonoBehaviour
{
    public TextMesh[] textMesh;
    public MeshRenderer[] meshColor;
    public MeshRenderer meshFace;
    public ParticleSystem badParticle;
    public ParticleSystem goodParticle;
    public Animation anima;

    Challenge_INTER_KIN_Lead_Flock_1 mainScript;
    /// <summary>
    /// Sets the GameObject name in Init, chooses which particle plays, and decides how a miss is
    /// reported.
    /// </summary>
    public bool isBad;

    [HideInInspector]
    public string idWord;

    /// <summary>
    /// Multiplier on the shared speed. Show resets it to 1 and Hide raises it to 3, so a card that
    /// was hit clears quickly.
    /// </summary>
    float cloudSpeed = 1;
    BoxCollider bc;

    void Awake()
    {
        mainScript = Challenge_INTER_KIN_Lead_Flock_1.instance;
        bc = GetComponent<BoxCollider>();
    }

    public void Init(string _idWord, Texture imgPng, Color32[] colors, bool bad = false)
    {
        isBad = bad;
        idWord = _idWord;
        string getTextActivities = DataController.instance.GetTextActivities(idWord);
        Color32 color32 = colors[Random.Range(0, colors.Length)];

        foreach (MeshRenderer mr in meshColor)
        {
            // Cloud renderers get alpha 200. Because color32 is one local copy reused through the
            // loop, renderers that come after it in the array keep that alpha too.
            if (mr.name == "face_cloud")
            {
                color32.a = 200;
            }
            mr.material.color = color32;
        }

        if (imgPng != null)
        {
            meshFace.material.mainTexture = imgPng;
        }

        foreach (TextMesh tm in textMesh)
        {
            tm.text = getTextActivities;
        }

        this.gameObject.SetActive(false);
        // Show's overlap check and ALB_bird's trigger test look for these exact names.
        transform.name = isBad ? "face_bad" : "face_good";
        bc.enabled = true;
    }

    public void Show()
    {
        // Spawn width grows with the level. At level 2, limit is 5 and the integer x falls between
        // -5 and 4.
        int limit = 3 + mainScript.currentLevel;
        cloudSpeed = 1;

        bc.enabled = true;
        this.transform.position = new Vector3(Random.Range(-limit, limit), 20, 2 * mainScript.camTouch.orthographicSize);
        this.transform.rotation = Quaternion.Euler(90, 0, 0);

        this.gameObject.SetActive(true);

        // If another card lies within 2 units of the spawn point, this card hides again, so a
        // crowded spawn is skipped rather than moved.
        Collider[] cols = Physics.OverlapSphere(transform.position, 2);
        foreach (Collider c in cols)
        {
            if (transform != c.transform)
            {
                if (c.name == "face_bad" || c.name == "face_good")
                {
                    this.gameObject.SetActive(false);
                    break;
                }

            }
        }
    }

    void Update()
    {
        if (mainScript.gameStatus == Challenge_INTER_KIN_Lead_Flock_1.GAME_STATUS.PLAYING)
        {
            // With the card rotated 90 degrees about x, the local down move in the else branch
            // runs along world -z. The card leaves once z passes -3 times the camera's
            // orthographic size, for example -15 for size 5.
            if (transform.position.z < -3 * mainScript.camTouch.orthographicSize)
            {
                this.gameObject.SetActive(false);
                if(isBad == true)
                {
                    mainScript.SetCorrectConcept(Challenge_INTER_KIN_Lead_Flock_1.cards.UAC_IPNRL.ToString(), idWord);
                }
                else
                {
                    mainScript.SetWrongConcept(Challenge_INTER_KIN_Lead_Flock_1.cards.UAC_IPPRL.ToString(), idWord);
                }
            }
            else
            {
                this.transform.Translate(Vector3.down * Time.deltaTime * mainScript.globalSpeed * cloudSpeed);
            }
        }
    }

    public void Triggered()
    {
        // Disabling the collider first stops further bird contacts from triggering the card twice.
        bc.enabled = false;
        if (isBad)
        {
            badParticle.Play();
        }
        else
        {
            goodParticle.Play();
        }

        // The audio key is the word id without its value_ prefix.
        string key = idWord.Replace("value_", "");
        mainScript.PlayOnce(key);
        anima.Play();

        StartCoroutine("Hide");
    }

    /// <summary>
    /// Lets the animation play for 1 second, then triples the fall speed for 2 more seconds before
    /// hiding the card.
    /// </summary>
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(1f);
        cloudSpeed = 3;
        yield return new WaitForSeconds(2f);
        anima.Stop();
        this.gameObject.SetActive(false);
    }
}
