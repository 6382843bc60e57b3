/*
 * Builds the rocket letter's character and environment. The character is scaled and tied to a
 * different trackable name depending on whether the AR controller is in challenge mode. It gets a
 * capsule collider and the clickable Rocket script. The environment plays a looping-ambience clip
 * taken from its own SoundsHandler.
 */
using UnityEngine; 
 
public class Rocket_Experience : Letter 
{ 
	public void Awake() 
	{ 
		wordId = "rocket"; 
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper(); 
		IncrementYPosition(-0.5f); 
		SetWord(WORD_FROM.TEXT_CHARACTERS); 
	} 
 
	public override GameObject GetCharacter(GameObject obj = null) 
	{ 
		GameObject character = Instantiate(obj);
		// Challenge mode uses the larger 0.7 scale and a different marker name than the 0.4-scale
		// normal mode.
		if( PleIQARController.arInChallenge == true )
		{
			SetScale(character ,0.7f,0.7f,0.7f);
			character.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("marker_calbenix_apla3",1);
		}
		else
		{
			SetScale(character ,0.4f,0.4f,0.4f);
			character.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("marker_jcs1_33_rocket",1);
		}
		SetPosition(character,0,0,0);
		SetRotation(character,0,-180,0);
		AddCapsuleCollider(character,new Vector3(0,1.5f,0),0.8f, 3 ,1);
		character.AddComponent<Rocket>();
		
		return character; 
	} 
	
	public override GameObject GetEnvironment(GameObject obj = null) 
	{ 
		GameObject environment = Instantiate(obj);
		SetScale(environment ,1f,1f,1f);
		SetPosition(environment, 0,0,0);
		SetRotation(environment,0,0,0);
		// The clip comes from the SoundsHandler on the environment instance itself, not from the
		// character.
		SetAudioEnvironmenByClip(environment,environment.GetComponent<SoundsHandler>().GetSound("rocket_spaceship_computer"));
		return environment; 
	} 
	
} 
