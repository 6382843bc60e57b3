/*
 * Builds the letter D and, depending on wordId, adds a dolphin or camel experience whose character
 * and environment go to gen. Any other wordId leaves only the 3D text. Unlike Letter_C, AddText3D
 * is called without the letter itself as the last argument.
 */
using UnityEngine;

public class Letter_D : Letter
{
    Camel_Experience camel;
    
    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        this.cha = "D";

        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        gen.AddText3D(this.gameObject, this.cha, this.sub, wc, fl, onlySound);

        switch (this.wordId)
        {
            case "dolphin":
                // Unlike the camel branch, this adds a new Dolphin_Experience on every call
                // without checking for an existing one.
                Dolphin_Experience dolphin = gameObject.AddComponent<Dolphin_Experience>();
                gen.AddCharacterExp(dolphin.GetCharacter(), true);
                gen.AddEnvironment(dolphin.GetEnvironment(), true);                
                break;

            case "camel":
                this.camel = GetComponent<Camel_Experience>();
                if (camel == null)
                {
                    this.camel = gameObject.AddComponent<Camel_Experience>();
                }

                // The camel branch matches Letter_C's: the letter goes up by 0.5 and the text
                // moves before the character is added.
                IncrementYPosition(0.5f);
                gen.MoveText3D(true);

                gen.AddCharacterExp(camel.GetCharacter(), true);
                gen.AddEnvironment(camel.GetEnvironment(), true);
                break;

            default:
                break;
        }        
    }
}
