/*
 * Builds a notebook scene under a new "Group" object from two prefabs loaded with Resources.Load.
 * The notebook gets a thin, flat box collider and the Cow_Notebook actor; the cow beside it gets a
 * sphere collider and the Cow actor. Both colliders are needed so the actors' OnMouseDown handlers
 * receive taps.
 */
using UnityEngine;

public class Cow_Notebook_Experience : Letter
{
    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader asyncExpLoad = GetComponentInParent<AsyncExperienceLoader>();
        GameObject group = new GameObject("Group");

        GameObject book =
            Instantiate(Resources.Load("AssetBundle/Objects/cow_notebook") as GameObject);
        SetParent(book, group, false);
        SetScale(book, 1f, 1f, 1f);
        SetPosition(book, 0f, -1f, 0f);
        SetRotation(book, 0f, 180f, 0f);
        AddBoxCollider(book, 3.2f, 0.04f, 2f, new Vector3(0f, 0f, 0f));
        book.AddComponent<ExperienceActors.Cow_Notebook>();

        GameObject cow =
            Instantiate(Resources.Load("AssetBundle/Objects/cow") as GameObject);
        SetParent(cow, group, false);
        SetScale(cow, 1.3f, 1.3f, 1.3f);
        SetRotation(cow, 0f, 180f, 0f);
        SetPosition(cow, -0.2f, -1f, 0f);
        AddSphereCollider(cow, 0.7f, 0.2f, 0.5f);
        cow.AddComponent<ExperienceActors.Cow>();

        return group;
    }
}
