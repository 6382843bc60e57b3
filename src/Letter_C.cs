/*
 * Builds the letter C, then attaches one of four experience components based on wordId and hands
 * that component's character and environment to the WelveLorGeneration. Each case reuses an
 * existing component before adding one, so repeated Create calls do not stack duplicates. gen is
 * used unconditionally, so callers must pass one.
 */
using UnityEngine;

public class Letter_C : Letter
{
    Colour_Experience colour;
    Crocodile_Experience croco;
    Camel_Experience camel;
    Home_Experience home;
    
    public void Create(string nameExp = "", WelveLorGeneration gen = null, bool wc = true, bool fl = true, bool onlySound = false)
    {
        this.cha = "C";

        // Both branches call SetExperience; a null or empty nameExp ends up as "".
        if(!string.IsNullOrEmpty(nameExp))
            SetExperience(nameExp, TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        else
            SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        gen.AddText3D(this.gameObject, this.cha, this.sub, wc, fl, onlySound, this);

        // wordId is read after SetExperience and AddText3D; a value that matches no case leaves
        // only the 3D text.
        switch (this.wordId)
        {
            case "colour":
                this.colour = GetComponent<Colour_Experience>();
                if (colour == null)
                {
                    this.colour = gameObject.AddComponent<Colour_Experience>();
                }                
                    
                // The colour case adds no character, only an environment, and shifts the letter up
                // by 0.6 and forward by 1.3.
                IncrementYPosition(0.6f);
                IncrementZPosition(1.3f);

                gen.MoveText3D(true);

                gen.AddEnvironment(colour.GetEnvironment(), true);
                break;

            case "crocodile":
                this.croco = GetComponent<Crocodile_Experience>();
                if(croco == null)
                {
                    this.croco = gameObject.AddComponent<Crocodile_Experience>();
                }
                
                gen.AddCharacterExp(croco.GetCharacter(), true);
                gen.AddEnvironment(croco.GetEnvironment(), true);
                break;
            
            case "camel":                
                this.camel = GetComponent<Camel_Experience>();
                if (camel == null)
                {
                    this.camel = gameObject.AddComponent<Camel_Experience>();
                }

                // Camel and home shift the letter up by 0.5 and move the text before adding the
                // character.
                IncrementYPosition(0.5f);
                gen.MoveText3D(true);

                gen.AddCharacterExp(camel.GetCharacter(), true);
                gen.AddEnvironment(camel.GetEnvironment(), true);
                break;

            case "home":
                this.home = GetComponent<Home_Experience>();
                if (home == null)
                {
                    this.home = gameObject.AddComponent<Home_Experience>();
                }

                IncrementYPosition(0.5f);
                gen.MoveText3D(true);

                gen.AddCharacterExp(home.GetCharacter(), true);
                gen.AddEnvironment(home.GetEnvironment(), true);
                break;
        }

    }
}
