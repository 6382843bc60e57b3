/*
 * Builds six emotion faces under emotionsWrapper and switches which one is visible. Init must run
 * first. It instantiates the six prefabs, keeps their FaceExpressionUICreator components and gives
 * them all one colour. The Set methods then leave a single chosen face shown.
 */
using System;
using UnityEngine;

public class FaceExpressionUIController : MonoBehaviour
{
    public FaceExpressionUICreator angry;
    public FaceExpressionUICreator happy;
    public FaceExpressionUICreator sad;
    public FaceExpressionUICreator disgusted;
    public FaceExpressionUICreator fear;
    public FaceExpressionUICreator surprised;

    public Transform emotionsWrapper;

    public void Init(GameObject happySrc, GameObject angrySrc, GameObject sadSrc, GameObject fearSrc, GameObject disgustedSrc, GameObject surprisedSrc)
    {
        var instanceGO = Instantiate(happySrc, emotionsWrapper);
        happy = instanceGO.GetComponent<FaceExpressionUICreator>();
        instanceGO = Instantiate(angrySrc, emotionsWrapper);
        angry = instanceGO.GetComponent<FaceExpressionUICreator>();
        instanceGO = Instantiate(sadSrc, emotionsWrapper);
        sad = instanceGO.GetComponent<FaceExpressionUICreator>();
        instanceGO = Instantiate(fearSrc, emotionsWrapper);
        fear = instanceGO.GetComponent<FaceExpressionUICreator>();
        instanceGO = Instantiate(disgustedSrc, emotionsWrapper);
        disgusted = instanceGO.GetComponent<FaceExpressionUICreator>();
        instanceGO = Instantiate(surprisedSrc, emotionsWrapper);
        surprised = instanceGO.GetComponent<FaceExpressionUICreator>();

        // All six faces receive the same one-element array, holding a colour drawn from happy's
        // palette. When each face later picks a random colour from its array in Start, they all
        // match.
        Color[] lottoryColor = { happy.colors[UnityEngine.Random.Range(0, happy.colors.Length)] };
        happy.colors = lottoryColor;
        angry.colors = lottoryColor;
        sad.colors = lottoryColor;
        disgusted.colors = lottoryColor;
        fear.colors = lottoryColor;
        surprised.colors = lottoryColor;
    }

    /// <summary>
    /// Hides all six first, so exactly one face remains visible afterwards.
    /// </summary>
    public void SetABadExpression()
    {
        happy.gameObject.SetActive(false);
        angry.gameObject.SetActive(false);
        sad.gameObject.SetActive(false);
        disgusted.gameObject.SetActive(false);
        fear.gameObject.SetActive(false);
        surprised.gameObject.SetActive(false);
        // Integer Range gives 0 to 3, so the bad face is angry, fear, sad or disgusted with equal
        // chance. Happy and surprised stay hidden.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                angry.gameObject.SetActive(true);
                break;
            case 1:
                fear.gameObject.SetActive(true);
                break;
            case 2:
                sad.gameObject.SetActive(true);
                break;
            case 3:
                disgusted.gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Shows only happy. Surprised stays hidden in both Set methods.
    /// </summary>
    public void SetAGoodExpression()
    {
        happy.gameObject.SetActive(true);
        angry.gameObject.SetActive(false);
        sad.gameObject.SetActive(false);
        disgusted.gameObject.SetActive(false);
        fear.gameObject.SetActive(false);
        surprised.gameObject.SetActive(false);
    }
}
