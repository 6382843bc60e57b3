/*
 * Builds a turtle character and the first LNN cover environment as separate objects, each scaled,
 * placed and turned 180° about y.
 */
using UnityEngine;
public class Cover_LNN1 : Letter
{
    public GameObject GetCharacter()
	{	
        GameObject chara = Object.Instantiate (GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("/Objects/turtle_ar"));
        SetScale(chara, 0.5f, 0.5f, 0.5f);
        SetPosition(chara, 0.012f, -0.770f, -0.363f);
        SetRotation(chara, 0, 180, 0); 
		// The sphere collider and Turtle go on the COG joint, while the Animator is read from the
		// model root.
		GameObject cc = chara.transform.Find ("JOINTS/COG_joint").gameObject;
		AddSphereCollider(cc, 0.3f, 0, 0, 0);
		Turtle turt = cc.AddComponent<Turtle>();
		turt.anim = chara.GetComponent<Animator>();
        return chara;
	}
    public GameObject GetEnvironment(){
        
        GameObject environment = Object.Instantiate (GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("/Objects/cover_lnn1_ar"));
        SetScale(environment, 0.12f, 0.12f, 0.12f);
        SetPosition(environment, 0, -1f, 0);
        SetRotation(environment, 0, 180, 0);

        SetAudioEnvironment(environment,"Cube 4/Turtle/Turtle_Environment");
        AddAudioSources(environment, 2);


        // sounds[1] and sounds[2] are filled with splash clips, so the environment needs at least
        // three AudioSources after the two added above. sounds is an inherited field and is
        // overwritten here.
        sounds=environment.GetComponents<AudioSource>();
        sounds[1].clip = Resources.Load("Sounds/Cube 1/Dolphin/Splash_1") as AudioClip;
        sounds[2].clip = Resources.Load("Sounds/Cube 1/Dolphin/Splash_2") as AudioClip;

        SetAudioMixer(sounds[1],"Experience","Character");
        SetAudioMixer(sounds[2],"Experience","Character");

        return environment;
    }
}
