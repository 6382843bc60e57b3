/*
 * Sets this letter up as "H", using nameExp as the experience name when it is non-empty. It then
 * registers the 3D text with gen. For "home", it calls IncrementYPosition with 0.5 and asks gen to
 * move the text before adding the character and environment. For "hippopotamus", it adds only the
 * character and environment.
 */
using UnityEngine;

public class Letter_H : Letter
{
    Home_Experience home;
    Hippopotamus_Experience hippo;

    public void Create(string nameExp = "", WelveLorGeneration gen = null, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "H";
        // Null and empty nameExp both take the else branch and pass "" to SetExperience.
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
        if (word == "home")
        {
            home = this.GetComponent<Home_Experience>();
            if (home == null)
                home = this.gameObject.AddComponent<Home_Experience>();
            // Only the "home" branch shifts the letter and text this way; the hippo branch leaves
            // them in place.
            IncrementYPosition(0.5f);
            gen.MoveText3D(true);
            gen.AddCharacterExp(home.GetCharacter());
            gen.AddEnvironment(home.GetEnvironment());
        }

        else if (word == "hippopotamus")
        {
            hippo = this.GetComponent<Hippopotamus_Experience>();
            if (hippo == null)
                hippo = this.gameObject.AddComponent<Hippopotamus_Experience>();

            gen.AddCharacterExp(hippo.GetCharacter());
            gen.AddEnvironment(hippo.GetEnvironment());
        }
    }
}
