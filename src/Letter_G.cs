/*
 * Sets this letter up as "G" and registers its 3D text with the generator. For the word "guitar"
 * or "dolphin", it reuses or adds the matching experience component and passes that component's
 * character and environment to the generator. Any other word gets only the text.
 */
using UnityEngine;

public class Letter_G : Letter
{
    Guitar_Experience guitar;
    Dolphin_Experience dolphin;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "G";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);
        string word = this.wordId;
        if (word == "guitar")
        {
            // Checking with GetComponent first means a repeated Create reuses the existing
            // component instead of adding a second one.
            guitar = this.GetComponent<Guitar_Experience>();
            if (guitar == null)
                guitar = this.gameObject.AddComponent<Guitar_Experience>();
            gen.AddCharacterExp(guitar.GetCharacter());
            gen.AddEnvironment(guitar.GetEnvironment());
        }
        else if (word == "dolphin")
        {
            dolphin = this.GetComponent<Dolphin_Experience>();
            if (dolphin == null)
                dolphin = this.gameObject.AddComponent<Dolphin_Experience>();
            gen.AddCharacterExp(dolphin.GetCharacter());
            gen.AddEnvironment(dolphin.GetEnvironment());
        }
    }

}
