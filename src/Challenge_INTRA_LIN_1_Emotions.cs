/*
 * Sets the challenge complexity to Moderate, builds two VFS lookups, one for scene assets and one
 * for sounds, and instantiates the prefab picked by currentScene. When ABManager.GetInstance()
 * returns an instance, both lookups are switched to asset bundle mode with short relative
 * locations. Otherwise they point at folders under AssetBundle/Challenges/INTRA_LIN_1_Emotions.
 * Sound locations are added for companion and teacher folders named by the upper-cased language,
 * then the shared sounds folder.
 */
using UnityEngine;

public class Challenge_INTRA_LIN_1_Emotions : Challenge
{
    VFS vfs, soundsVfs;
    public SCENE currentScene;
    public enum SCENE { room , park, street, party }
    // Start is called before the first frame update
    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        this.vfs = new VFS();
        this.soundsVfs = new VFS();
        
        // A non-null ABManager instance is the only thing that selects bundle mode.
        if (ABManager.GetInstance() != null) // using AB mode
        {
            this.vfs.useAB = true;
            this.soundsVfs.useAB = true;
            // The folder name is the language's ToString upper-cased; for example, a value
            // printing as es gives "/ES/".
            this.vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            this.vfs.AddLocation("/");
            this.soundsVfs.AddLocation("sounds/companion/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("sounds/teacher/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("sounds/");
        }
        else // JUST PLAIN ASSETS MODE
        {
            this.vfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/animations/");
            this.vfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/CompanionRoom/");
            this.vfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/prefabs/");
            this.vfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/ui/");

            this.soundsVfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/sounds/companion/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/sounds/teacher/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("AssetBundle/Challenges/INTRA_LIN_1_Emotions/sounds/");
        }

        // Only the four SCENE values are handled, each instantiating exactly one prefab fetched
        // from vfs.
        switch (currentScene)
        {
            case SCENE.room:
                Instantiate(vfs.Get<GameObject>("RoomLv01", true));
                break;
            case SCENE.park:
                Instantiate(vfs.Get<GameObject>("Park", true));
                break;
            case SCENE.street:
                Instantiate(vfs.Get<GameObject>("Street", true));
                break;
            case SCENE.party:
                Instantiate(vfs.Get<GameObject>("Party", true));
                break;
        }
    }
}
