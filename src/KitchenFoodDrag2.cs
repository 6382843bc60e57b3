/*
 * Handles taps on one plate food for the kitchen game. The first tap names the food, shows its
 * label and starts it spinning. A second tap submits it as right or wrong, using the answer
 * CheckFood fixed in Start. Input is refused while the game's blockInteraction is set, and after a
 * wrong pick the food is locked for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KitchenFoodDrag2 : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 initialPosition;
    public SylWord word;
    public bool rightOption;

    Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1 mainScript;

    bool interactable = true;
    /// <summary>
    /// True once the first tap has named the food; the next tap then submits it. Restore clears it
    /// when another food is tapped.
    /// </summary>
    bool touched = false;

    List<Material> foodMaterials = new List<Material>();
    List<Color> foodColorInitial = new List<Color>();

    private void Awake()
    {
        // Relies on the challenge's Awake having set instance before foods are spawned, which
        // StartGame does at runtime.
        mainScript = Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1.instance;
    }

    private void Start()
    {
        // rightOption is computed here rather than in Awake, because StartGame assigns word only
        // after AddComponent has already run Awake.
        initialPosition = transform.position;

        rightOption = mainScript.CheckFood(word);

        // Collects the materials of children and grandchildren, along with their starting colours.
        foreach (Transform child in transform)
        {
            MeshRenderer meshR = child.GetComponent<MeshRenderer>();
            if(meshR != null)
            {
                foreach (Material mat in meshR.materials)
                {
                    foodMaterials.Add(mat);
                    foodColorInitial.Add(mat.color);
                }
            }

            foreach (Transform childLeaf in child)
            {
                meshR = childLeaf.GetComponent<MeshRenderer>();
                if (meshR != null)
                {
                    foreach (Material mat in meshR.materials)
                    {
                        foodMaterials.Add(mat);
                        foodColorInitial.Add(mat.color);
                    }
                }
            }


        }
    }




    private void OnMouseDown()
    {
        Debug.Log(AnyError());
        if (AnyError()) return;

        if (!touched)
        {
            // Passing its own word pauses and resets every other food, while this one keeps its
            // state.
            mainScript.RestoreTouchedFoods(word);

            mainScript.PlayIngredientSound(word);
            mainScript.ShowTopText(true, word.id);

            touched = true;

            LeanTween.rotateAroundLocal(gameObject,Vector3.up, 360f, 3f).setLoopClamp().setEaseInOutSine();

            return;
        }

        if (!rightOption)
        {
            mainScript.ShowTopText(false);
            interactable = false;

            // touched stays true, so after the one-second lock another tap submits the same food
            // again.
            StartCoroutine(AnimateError());
            mainScript.OptionBad(gameObject,word);
        }
        else
        {
            interactable = false;
            mainScript.RestoreTouchedFoods();
            mainScript.OptionGood(gameObject, word);
        }
    }

    public void Restore(SylWord exclude = null)
    {
        // Leaves alone the food holding the excluded word, so the one just tapped keeps spinning.
        if (exclude != null && exclude == word) return;

        // Pausing the tweens stops the spin at its current angle rather than resetting the
        // rotation.
        LeanTween.pause(gameObject);

        touched = false;
    }

    IEnumerator AnimateError()
    {
        yield return new WaitForSeconds(1);
        interactable = true;
    }

    bool AnyError()
    {
        //Verificar cualquier impedimento
        if (mainScript.blockInteraction) return true;
        if (!interactable) return true;

        return false;
    }
}
