using ExperienceActors;
using UnityEngine;
using Lean.Touch;

/// <summary>
/// Tapping, pinching and rotating act on the root "Group", so the dinosaur and the guide below it
/// scale and turn together.
/// </summary>
public class Rosario_Vera_Dino_Diplodocus_Experience : Experience{

    public GameObject GetCharacter(GameObject obj = null){

        // 1 - Getting the character from the Unity prefab.
        var triceratops = GameObject.Instantiate(obj);
        triceratops.name = "Group";

        LeanScale myPinchScale = triceratops.AddComponent<LeanScale>();
        myPinchScale.specialTransform = triceratops.transform;

        LeanRotate leanRotate = triceratops.AddComponent<LeanRotate>();
        // Rotation is limited to the vertical axis, so pinch-rotate only spins the group on the
        // spot.
        leanRotate.RotateAxis = new Vector3(0f, 1f, 0f);

        if(DataController.appType.Equals(APPTYPE.WELVELOR)){
            SetPosition(triceratops, 0f, 0.0f, 0); // Setting the position of the object
        }else if (DataController.appType.Equals(APPTYPE.CX)){
            // Only CX lowers the group, by one unit; every other app type keeps it at the origin.
            SetPosition(triceratops, 0f, -1.0f, 0); // Setting the position of the object
        }else{
            SetPosition(triceratops, 0f, 0.0f, 0); // Setting the position of the object
        }

        // 2 - Get the AsyncExperienceLoader here. This class lets you access anything in the ExplorAR app environment.
        AsyncExperienceLoader experienceLoader = GetComponentInParent<AsyncExperienceLoader>();


        // 3 - Instantiate the custom character from our existing assetbundle.
        var path = "/Objects/diplodocus";
        // GetComponentInParent needs an AsyncExperienceLoader above this object; without one
        // experienceLoader is null and this line throws.
        var character = GameObject.Instantiate(experienceLoader.bank.GetAsset<GameObject>(path)); // This is how you access anything in the app's Asset bundles

        SetParent(character, triceratops, false); // Setting the parent: the Character needs to be a child of our main object

        SetScale(character, 0.3f, 0.3f, 0.3f); // The prefab is too big! We must make it smaller
        SetPosition(character, 0, 0, 0); // Setting the position of the object
        SetRotation(character, 0, 180f, 0); // Setting the rotation of the object

        AddBoxCollider(character, 1.42f, 3.12f, 9.91f, new Vector3(-0.16f, 1.51f, 2.95f));

        // These flags are set before the guide is instantiated, so its Awake code already sees
        // them.
        Rosario_Vera.fromHub = false;
        Rosario_Vera.fromDino = true;
        var rosario = GameObject.Instantiate(experienceLoader.bank.GetAsset<GameObject>("/Objects/rosario_vera"));
        SetParent(rosario, triceratops, false); // Setting the parent: the Character needs to be a child of our main object
        // The guide stands half a unit left of the dinosaur, in the group's local space.
        rosario.transform.localPosition = new Vector3(-0.5f, 0, 0);
        rosario.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        // The behaviour is added last, after scale, position and collider are set.
        character.AddComponent<Diplodocus>();
        return triceratops;
    }

}
