/*
 * Sets up the "butterfly" word, builds a "Container" with three butterflies of different size and
 * pose, and places the environment. Only the first butterfly is configured by hand. The other two
 * are cloned from it, so they inherit its collider and Butterfly component.
 */
using UnityEngine;

public class Butterfly_Experience : Letter
{
    
        public void Awake()
    
    {
        wordId = "butterfly";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
        IncrementYPosition(0.6f);
    }
    
        public GameObject GetCharacter(GameObject obj = null)

    {
        GameObject container = new GameObject("Container");
        //object
        GameObject first = Instantiate(obj);
        SetParent(first, container, false);
        SetScale(first, 1.2f, 1.2f, 1.2f);
        SetPosition(first, 0.11f, 0.11f, 0f);
        SetRotation(first, 0f, 214.2f, 0f);
        AddCapsuleCollider(first, new Vector3(0f, 0f, 0f), 0.30f, 1, 2);
        Butterfly bf = first.AddComponent<Butterfly>();

        // Instantiate copies the already configured first butterfly, including its Butterfly
        // component and capsule collider. The new scale, position and rotation are applied
        // afterwards.
        GameObject second = Instantiate(first);
        SetParent(second, container, false);
        SetScale(second, 0.7f, 0.7f, 0.7f);
        SetPosition(second, -0.76f, -0.72f, -0.177f);
        SetRotation(second, -91.93f, -158.7f, 210.8f);

        GameObject third = Instantiate(first);
        SetParent(third, container, false);
        SetScale(third, 0.5f, 0.5f, 0.5f);
        SetPosition(third, 0.75f, 0.07f, -0.57f);
        SetRotation(third, -130.11f, 182.64f, 151.75f);
        return container;
    }
    
        public GameObject GetEnvironment(GameObject obj = null)

    {
        GameObject environment = Instantiate(obj);
        SetPosition(environment, 0f, -0.64f, 0f);
        SetRotation(environment, 0f, 90f, 0f);
        SetScale(environment, 0.227f, 0.227f, 0.227f);
        // Outside standard AR mode the environment's third child (index 2) is destroyed, so the
        // prefab must have at least three children.
        if (!DataController.instance.InStandardARMode())
        {
            Destroy(environment.transform.GetChild(2).gameObject);
        }
        return environment;
    }
}
