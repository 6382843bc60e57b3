/*
 * Sets up the "friendship" word and builds a group from Resources that holds the clickable
 * friendship model and a Beto model. The model's Friendship_Beto is linked to the Beto_Hub added
 * to the second model, so clicks drive Beto's animations. The hello sequence is started on this
 * script.
 */
using UnityEngine;

public class Friendship_Beto_Experience : Letter
{
	public void Awake()
	{
		wordId = "friendship";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

	public GameObject GetEnvironment()
	{
		AsyncExperienceLoader load = GetComponentInParent<AsyncExperienceLoader>();

		GameObject group = new GameObject("Group");

		GameObject m = Instantiate(Resources.Load("AssetBundle/Objects/friendship_beto") as GameObject);
        SetParent(m, group, false);
        SetScale(m, 1f, 1f, 1f);
        SetPosition(m, 0, 0, 0);
        SetRotation(m, 0, 0, 0);
        Friendship_Beto fb = m.AddComponent<Friendship_Beto>();
        AddSphereCollider(m, 0.8f, 0f, 0f, 0f);

		GameObject cx = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
        SetParent(cx, group, false);
        SetScale(cx, 0.75f, 0.75f, 0.75f);
        SetPosition(cx, 0, -1, 0);

		// The static fromHub flag is cleared before the Beto_Hub component is added.
		Beto_Hub.fromHub = false;
		Beto_Hub b = cx.AddComponent<Beto_Hub>();
		b.onlyAnim = true;
		// This link is what lets Friendship_Beto trigger Beto's animations when the model is
		// clicked.
		fb.beto = b;
		// The coroutine runs on this Friendship_Beto_Experience, so it stops if this object is
		// disabled or destroyed.
		StartCoroutine(b.ShowHello());

        return group;
	}
}
