/*
 * Sets up the Saturn letter and instantiates its model at unit scale, turned 180° around Y, with
 * the Saturn behaviour and a water background bound to its trackable.
 */
using UnityEngine; 
 
public class Saturn_Experience : Letter 
{ 
	public void Awake() 
	{ 
		wordId = "saturn"; 
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper(); 
		SetWord(WORD_FROM.TEXT_CHARACTERS); 
	} 
 
	public override GameObject GetCharacter(GameObject obj = null) 
	{ 
		GameObject character = Instantiate( obj );
		SetScale(character ,1f,1f,1f);
		SetPosition(character,0,0,0);
		SetRotation(character,0,-180,0);
		character.AddComponent<Saturn>();
		character.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cube_04_letter_s",1);
		return character; 
	} 
	
} 
