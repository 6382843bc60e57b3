/*
 * Builds the letter Y's 3D text and, only when wordId is yeti, adds a yeti character and
 * environment. It reuses a Yeti_Experience if one is already on this object.
 */
using UnityEngine;

public class Letter_Y : Letter
{

    Yeti_Experience yeti;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {

        this.cha = "Y";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        // Unlike Letter_V's call, this one passes no Letter reference as a last argument.
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound);

        string w = wordId;
        switch (w)
        {

            case "yeti":

                yeti = GetComponent<Yeti_Experience>();

                if (yeti == null)
                    yeti = gameObject.AddComponent<Yeti_Experience>();

                gen.AddCharacterExp(yeti.GetCharacter(), true);
                gen.AddEnvironment(yeti.GetEnvironment(), true);

                break;

        }

    }

}
