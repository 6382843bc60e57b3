/*
 * Builds the letter V's 3D text through a WelveLorGeneration and then, depending on wordId, adds a
 * volcano or a guitar experience. Setup runs only when Create is called, not in Awake.
 */
using UnityEngine;

public class Letter_V : Letter
{

    Volcano_Experience volcano;
    Guitar_Experience guitar;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {

        this.cha = "V";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);

        string w = wordId;
        // Any other wordId gets the 3D text only.
        switch (w)
        {

            case "volcano":

                // Reuses a Volcano_Experience already on this object, so calling Create again does
                // not add a second one.
                volcano = GetComponent<Volcano_Experience>();

                if (volcano == null)
                    volcano = gameObject.AddComponent<Volcano_Experience>();

                IncrementYPosition(0.7f);

                gen.MoveText3D(true);
                gen.AddCharacterExp(volcano.GetCharacter(), true);

                break;

            case "guitar":

                guitar = GetComponent<Guitar_Experience>();

                if (guitar == null)
                    guitar = gameObject.AddComponent<Guitar_Experience>();

                gen.AddCharacterExp(guitar.GetCharacter(), true);
                gen.AddEnvironment(guitar.GetEnvironment(), true);

                break;

        }

    }
}
