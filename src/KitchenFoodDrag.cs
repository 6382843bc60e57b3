/*
 * Makes a food selectable with two taps: the first plays its name and spins it while the other
 * foods stop, and the second submits it as a right or wrong answer. Whether it is right is fixed
 * once in Start by the challenge's syllable check, and taps are ignored while the challenge blocks
 * interaction or while this food is locked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class KitchenFoodDrag : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
    private Vector3 initialPosition;

    public SylWord word;
    public bool rightOption;

    private List<Material> foodMaterials = new List<Material>();
    private List<Color> foodColorInitial = new List<Color>();

    /// <summary>
    /// Set by the first tap and cleared by Restore, so the next tap either selects or submits.
    /// </summary>
    private bool touched = false;
    private bool interactable = true;

    Challenge_LIN_MAT_Syllable_Kitchen_1 mainScript;

    void Awake()
    {
        mainScript = Challenge_LIN_MAT_Syllable_Kitchen_1.instance;
    }

    void Start()
    {
        initialPosition = transform.position;
        // Evaluated after the challenge has assigned word.
        rightOption = mainScript.CheckFood(word);

        // Collects materials and their starting colours from children and grandchildren only.
        foreach (Transform child in transform)
        {
            MeshRenderer mr = child.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                foreach (Material mat in mr.materials)
                {
                    foodMaterials.Add(mat);
                    foodColorInitial.Add(mat.color);
                }
            }
            foreach(Transform grandchild in child)
            {
                mr = grandchild.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    foreach (Material mat in mr.materials)
                    {
                        foodMaterials.Add(mat);
                        foodColorInitial.Add(mat.color);
                    }
                }
            }
        }

        // pear and orange take the scale stored on their word, and other foods keep the prefab's
        // scale.
        switch(word.id)
        {
            case "pear":
            case "orange":
                transform.localScale = word.scale;
                
                break;
            
        }
    }

    void OnMouseDown()
    {
        Debug.Log(AnyError());
        if (AnyError())
        {
            return;
        }

        if (touched == false)
        {
            mainScript.RestoreTouchedFoods(word);

            mainScript.PlayIngredientSound(word);
            touched = true;

            LeanTween.rotateAroundLocal(gameObject, Vector3.up, 360, 3)
                .setLoopClamp()
                .setEaseInOutSine();
        }
        else
        {
            
            if (rightOption == false)
            {
                // A wrong pick locks this food for one second through AnimateError.
                interactable = false;
                StartCoroutine(AnimateError());
                mainScript.OptionBad(this.gameObject, word);
            }
            else
            {
                // A right pick stays locked, and nothing here unlocks it.
                interactable = false;
                mainScript.RestoreTouchedFoods();
                mainScript.OptionGood(this.gameObject, word);
            }
        }
	}

    public void Restore(SylWord exclude = null)
    {
        if(exclude != null)
        {
            if (exclude == word)
                return;
        }

        // Pausing the tweens stops the spin at its current angle rather than resetting the
        // rotation.
        LeanTween.pause(gameObject);
        touched = false;
    }

    IEnumerator AnimateError()
    {
        yield return new WaitForSeconds(1f);
        interactable = true;
    }

    private bool AnyError()
	{
        if(mainScript.blockInteraction == true)
        {
            return true;
        }

        if (interactable == false)
        {
            return true;
        }
            
        return false;
	}
}
