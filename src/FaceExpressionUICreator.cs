/*
 * Randomises one emotion face at startup: its outline (square, round or star), hair, fill colour,
 * facing direction and the delay before its expression animation. Start sets up a VFS, loads the
 * star sprite and hair assets, then runs SetShape, SetColor, SetAnimation and SetViewDirection in
 * that order. SetColor depends on the shape, and for star faces on the Image that SetShape
 * prepares first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.ProceduralImage;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class FaceExpressionUICreator : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Values are fixed at 0 to 5. SetAnimation lower-cases the name to form the animator trigger,
    /// so ANGRY fires trigger angry.
    /// </summary>
    public enum FaceExpression { HAPPY = 0, SAD = 1, ANGRY = 2, SURPRISED = 3, FEAR = 4, DISGUSTED = 5 }
    public FaceExpression faceId;
    public Animator animator;

    public RectTransform hairContainer;
    /// <summary>
    /// Hair index always used for star faces, and the starting value in SetHair.
    /// </summary>
    static int HAIR_SHORT = 3;
    /// <summary>
    /// Filled in Start from the VFS. SetHair reads only its Length, which makes 3 the highest hair
    /// index for square faces.
    /// </summary>
    private GameObject[] hairModels = new GameObject[3];

    public GameObject starShapeContainer;
    public RectTransform facePartsContainer;
    public GameObject[] starShapePartsToRemove;

    /// <summary>
    /// Palette that the fill colour is drawn from. FaceExpressionUIController replaces it with one
    /// shared colour right after instantiation, before Start reads it.
    /// </summary>
    [HideInInspector]
    public Color[] colors = new Color[]
    {
        new Color(1f, 0.654902f, 0.654902f), // Pink
        new Color(1f, 0.8196079f, 0.1803922f), // Yelow
        new Color(1f, 0.372549f, 0.372549f), // Red
        new Color(0.2980392f, 0.5686275f, 1f), // Blue
        new Color(1f, 0.427451f, 0.9764706f), // Mage
        new Color(1f, 0.6666667f, 0.2745098f), // Orange
        new Color(0.4862745f, 0.682353f, 1f), // Light blue
        new Color(0.08627451f, 0.8f, 0.5647059f), // Green
        new Color(1f, 0.3764706f, 0.6f) // Fuchsia
    };

    private Sprite starShape;
    private ProceduralImage proceduralImage;
    private Image image;
    private int shape;

    private AudioClip emotionClipName;

    private VFS vfs;

    /// <summary>
    /// Cached in Awake, so it already exists when SetShape and SetColor use it in Start.
    /// </summary>
    private void Awake()
    {
        proceduralImage = GetComponent<ProceduralImage>();
    }

    // Start is called before the first frame update
    void Start()
    {
        vfs = new VFS();

        // With an ABManager instance, the upper-case language folder and the root are searched.
        // Otherwise the Emotions asset-bundle folder is searched.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Emotions/");
        }

        starShape = Resources.Load<Sprite>("Images/star");
        hairModels[0] = vfs.Get<GameObject>("hair_1");
        hairModels[1] = vfs.Get<GameObject>("hair_2");
        hairModels[2] = vfs.Get<GameObject>("hair_3");

        // StartCoroutine runs SetShape up to its first yield at once, and shape is chosen before
        // any yield. SetColor on the following line therefore sees the final shape. For round and
        // star faces, SetHair has also already run by then.
        StartCoroutine(SetShape());
        SetColor();
        StartCoroutine(SetAnimation());
        SetViewDirection();

        SetEmotionClipName();
    }
    IEnumerator SetShape()
    {
        // Integer Range gives 0, 1 or 2: 0 is square with free corners, 1 is round, 2 is star.
        shape = UnityEngine.Random.Range(0, 3);//Square, Round, Star
        Debug.Log("Shape: " + shape);
        switch (shape)
        {
            case 0:
                proceduralImage.enabled = true;
                proceduralImage.ModifierType = typeof(FreeModifier);
                // Waits until a FreeModifier component is present on this object before enabling
                // the responsive border.
                yield return new WaitWhile(() => GetComponent<FreeModifier>() == null);
                GetComponent<ProceduralImageResponsiveBorder>().enabled = true;
                break;
            case 1:
                proceduralImage.enabled = true;
                proceduralImage.ModifierType = typeof(RoundModifier);
                facePartsContainer.anchorMin = Vector2.one * 0.05f;
                facePartsContainer.anchorMax = Vector2.one * 0.95f;
                facePartsContainer.offsetMin = facePartsContainer.offsetMax = Vector2.zero;
                hairContainer.anchorMax = new Vector2(1, 1.1f);
                hairContainer.anchorMin = new Vector2(0, 0.1f);
                hairContainer.offsetMin = hairContainer.offsetMax = Vector2.zero;
                // The parts in starShapePartsToRemove are hidden for both round and star faces.
                foreach (GameObject partToRemove in starShapePartsToRemove)
                {
                    partToRemove.SetActive(false);
                }
                break;
            case 2:
                starShapeContainer.SetActive(true);
                image = starShapeContainer.GetComponent<Image>();
                image.sprite = starShape;
                foreach (GameObject partToRemove in starShapePartsToRemove)
                {
                    partToRemove.SetActive(false);
                }
                // Angry star faces get hair placed higher and taller, and a smaller face area,
                // than other star faces.
                if (faceId.Equals(FaceExpression.ANGRY))
                {
                    hairContainer.anchorMin = new Vector2(0, 0.8f);
                    hairContainer.anchorMax = new Vector2(1, 2.25f);
                    hairContainer.offsetMin = hairContainer.offsetMax = Vector2.zero;
                    facePartsContainer.anchorMin = new Vector2(0.1f, 0.1f);
                    facePartsContainer.anchorMax = new Vector2(0.9f, 0.7f);
                    facePartsContainer.offsetMax = facePartsContainer.offsetMin = Vector2.zero;
                }
                else
                {
                    hairContainer.anchorMax = new Vector2(1, 1.15f);
                    hairContainer.anchorMin = new Vector2(0, 0.15f);
                    hairContainer.offsetMin = hairContainer.offsetMax = Vector2.zero;
                }
                break;
        }
        SetHair();
    }

    void SetHair()
    {
        int hairToUse = HAIR_SHORT;
        switch (shape)
        {
            case 0:
                // Square faces pick hair 1 to 3 because the upper bound is exclusive, round faces
                // pick 1 or 2, and star faces always get 3.
                hairToUse = UnityEngine.Random.Range(1, hairModels.Length + 1);
                break;
            case 1://Round
                hairToUse = UnityEngine.Random.Range(1, 3);
                break;
            case 2://Star
                hairToUse = HAIR_SHORT;
                break;
        }

        // Values 21 to 99 pass, so 79 out of every 100 possible rolls give the face hair.
        if (UnityEngine.Random.Range(0, 100) > 20)
        {
            // The hair prefab comes from Resources by index, e.g. Prefabs/Emotions/hair_2, and is
            // parented to hairContainer.
            var hair = Instantiate(Resources.Load<GameObject>("Prefabs/Emotions/hair_" + hairToUse), hairContainer);
            if (hairToUse == 2 && shape == 0)
            {
                // Square faces with hair 2 get minimum borders of 20 on the first two components.
                proceduralImage.GetComponent<ProceduralImageResponsiveBorder>().SetMinimunBorders(new Vector4(20, 20, 0, 0));
            }
        }
    }
    private void SetColor()
    {
        // Square and round faces colour the ProceduralImage and copy that colour to the listed
        // parts. Star faces colour the star Image that SetShape assigned.
        if (shape != 2)
        {
            proceduralImage.color = colors[UnityEngine.Random.Range(0, colors.Length)];
            foreach (GameObject go in starShapePartsToRemove)
            {
                go.GetComponent<ProceduralImage>().color = proceduralImage.color;
            }
        }
        else
        {
            image.color = colors[UnityEngine.Random.Range(0, colors.Length)];
        }
    }

    IEnumerator SetAnimation()
    {
        // Each face waits its own random 0 to 1 s, so instances start their expressions out of
        // step.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1f));
        animator.SetTrigger("" + faceId.ToString().ToLower());
    }
    void SetViewDirection()
    {
        // An x scale of 1 or -1 mirrors the face horizontally in about half of all cases.
        transform.localScale = new Vector2(UnityEngine.Random.Range(0f, 1f) > 0.5f ? 1 : -1, 1);
    }

    void SetEmotionClipName()
    {
        Debug.Log("TODO SetEmotionClipName");
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("TODO OnPointerClick");
    }
}
