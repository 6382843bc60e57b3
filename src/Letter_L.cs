/*
 * Sets this letter up as "L", with nameExp as the experience name when it is non-empty. It then
 * registers the 3D text with gen. For "lizard", only a character is added, with no environment.
 * For "lion", both the character and the environment are added.
 */
using UnityEngine;

public class Letter_L : Letter
{
    Lizard_Experience lizard;
    Lion_Experience lion;

    public void Create(string nameExp = "", WelveLorGeneration gen = null, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "L";
        
        // Null and empty nameExp both fall through to the empty-name call.
        if (!string.IsNullOrEmpty(nameExp))
        {
            SetExperience(nameExp, TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        }
        else
        {
            SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        }

        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);

        string word = this.wordId;
        if (word == "lizard")
        {
            lizard = this.GetComponent<Lizard_Experience>();
            if (lizard == null)
                lizard = this.gameObject.AddComponent<Lizard_Experience>();
            gen.AddCharacterExp(lizard.GetCharacter());
        }
        else if (word == "lion")
        {
            lion = this.GetComponent<Lion_Experience>();
            if (lion == null)
                lion = this.gameObject.AddComponent<Lion_Experience>();
            gen.AddCharacterExp(lion.GetCharacter());
            gen.AddEnvironment(lion.GetEnvironment());
        }
    }
}
