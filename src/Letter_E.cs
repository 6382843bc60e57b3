/*
 * Builds the letter E and, for the elephant or nnandu word, attaches or reuses the matching
 * experience component and passes its character and environment to gen. Other words get only the
 * 3D text. Neither case moves the letter or the text.
 */
using UnityEngine;

public class Letter_E : Letter
{
    Elephant_Experience elephant;
    NNandu_Experience nnandu;
    
    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        this.cha = "E";

        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        gen.AddText3D(this.gameObject, this.cha, this.sub, wc, fl, onlySound, this);

        switch (this.wordId)
        {
            case "elephant":                
                // Reusing an existing component keeps repeated Create calls from adding a second
                // Elephant_Experience.
                this.elephant = GetComponent<Elephant_Experience>();
                if (elephant == null)
                {
                    this.elephant = gameObject.AddComponent<Elephant_Experience>();
                }

                gen.AddCharacterExp(elephant.GetCharacter(), true);
                gen.AddEnvironment(elephant.GetEnvironment(), true);
                break;

            case "nnandu":

                this.nnandu = GetComponent<NNandu_Experience>();
                if (nnandu == null)
                {
                    this.nnandu = gameObject.AddComponent<NNandu_Experience>();
                }

                gen.AddCharacterExp(nnandu.GetCharacter(), true);
                gen.AddEnvironment(nnandu.GetEnvironment(), true);
                break;
        }        
    }
}
