/*
 * Sets this letter up as "J" and registers its 3D text with the generator. For "jaguar" or
 * "crocodile", it reuses the matching experience component or adds one if absent. It then hands
 * that component's character and environment to the generator; other words add nothing further.
 */
using UnityEngine;

public class Letter_J : Letter
{
    Jaguar_Experience jaguar;
    Crocodile_Experience croco;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "J";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);
        string word = this.wordId;
        if (word == "jaguar")
        {
            jaguar = this.GetComponent<Jaguar_Experience>();
            if (jaguar == null)
                jaguar = this.gameObject.AddComponent<Jaguar_Experience>();
            gen.AddCharacterExp(jaguar.GetCharacter());
            gen.AddEnvironment(jaguar.GetEnvironment());
        }
        else if (word == "crocodile")
        {
            croco = this.GetComponent<Crocodile_Experience>();
            if (croco == null)
                croco = this.gameObject.AddComponent<Crocodile_Experience>();
            gen.AddCharacterExp(croco.GetCharacter());
            gen.AddEnvironment(croco.GetEnvironment());
        }
    }
}
