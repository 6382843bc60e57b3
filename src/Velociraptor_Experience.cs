/*
 * Builds a group holding the velociraptor and a Rosario_Vera figure, both loaded from the async
 * loader's asset bank and placed at local offsets.
 */
using UnityEngine;

public class Velociraptor_Experience : Letter
{
  public GameObject GetCharacter(GameObject obj = null)
  {
    GameObject character = Instantiate(obj);
    character.name = "Group";

    SetPosition(character, 0, -1, 0);

    AsyncExperienceLoader asyncLoader = GetComponentInParent<AsyncExperienceLoader>();

    string velociraptor = "/Objects/velociraptor";
    GameObject velociraptorPrefab = Instantiate(asyncLoader.bank.GetAsset<GameObject>(velociraptor));
    SetParent(velociraptorPrefab, character, false);
    SetScale(velociraptorPrefab, 0.3f, 0.3f, 0.3f);
    SetPosition(velociraptorPrefab, -0.31f, 0f, -0.45f);
    SetRotation(velociraptorPrefab, 0, 17, 0);

    // Set before the Instantiate below, so any code that runs while the figure is being created
    // already reads false.
    Rosario_Vera.fromHub = false;
    GameObject rosarioPrefab = Instantiate(asyncLoader.bank.GetAsset<GameObject>("/Objects/rosario_vera"));
    SetParent(rosarioPrefab, character, false);
    rosarioPrefab.transform.localPosition = new Vector3(-0.24f, 0f, 0.36f);
    rosarioPrefab.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

    return character;
  }
}
