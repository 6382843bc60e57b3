/*
 * Sets up the first part of an energy matching activity that pairs source images with power plant
 * images through RelationActivityChallengeBase. Start waits 0.2 seconds, sets the complexity and
 * the identifiers, and then ConfigActivity fills the matching table, calls Init and adds header
 * badges to both layouts. GenerateObjects builds each round: one handle per chosen source, then
 * the matching plant handles in shuffled order. When the activity finishes, or at once when skip
 * is set, NextPart swaps this part's parent for nextPart.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using System;

public class Challenge_NAT_VIS_Sources_Energy_1 : RelationActivityChallengeBase {

    [Header("Challenge_NAT_VIS_Sources_Energy_1")]
    public GameObject nextPart;

    public bool skip;

    public GameObject Header;

    /// <summary>
    /// Offset where the search through imageIds starts; the index wraps with modulo.
    /// </summary>
    int exampleIndex = 0;

    private string repeatL;
    private string repeatR;

    /// <summary>
    /// Kept across calls to GenerateObjects, so later rounds prefer sources not shown before.
    /// </summary>
    HashSet<string> usedExamples = new HashSet<string>();

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);


        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        slug = "NAT_VIS_Sources_Energy_1";
        acSlug = "UAC_FEL1P1";
        saveMachRelation = false;

        ConfigActivity();
    }


    protected override void SetupLevelbar()
    {
        ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[]
        {
            new NorriRex.Level(1, 9),
            new NorriRex.Level(2, 4)
        }, 0, false);
    }

    public void ConfigActivity()
    {
        // NextPart runs through callbackOnFinish; the handler is added again on each
        // ConfigActivity call.
        callbackOnFinish += NextPart;

        // Each source maps to one plant and no plant repeats, so keeping plants unique on a board
        // also keeps sources unique.
        matchings = new Dictionary<string, string>(){

            {"energy_source_coal", "energy_plant_coal"},
            {"energy_source_crude_oil", "energy_plant_crude_oil"},

            {"energy_source_gas", "energy_plant_gas"},
            {"energy_source_hydroelectric", "energy_plant_hydroelectric"},
            {"energy_source_nuclear", "energy_plant_nuclear"},
            {"energy_source_solar", "energy_plant_solar"},
            {"energy_source_wave", "energy_plant_wave"},
            {"energy_source_wind", "energy_plant_wind"},

        };

        

        // Option counts per level, from 2 up to 4.
        optionsPerLevel = new int[]{ 2, 3, 4 };

        instructionText = DataController.instance.GetTextActivities("companion_pair_each_source_to_take_advantage");

        Init(true);

        PutBadge(imagesLayout, DataController.instance.GetTextWords("energy_source"));
        PutBadge(lettersLayout, DataController.instance.GetTextWords("power_plant"));

        if (skip)
        {
            NextPart();
        }
    }

    public void NextPart()
    {
        nextPart.SetActive(true);
        transform.parent.gameObject.SetActive(false);
    }

    protected override void GenerateObjects(int numOptions)
    {
        // Plant ids already placed in the current round.
        HashSet<string> validBoard = new HashSet<string>();

        List<string> validAnswersIDs = new List<string>();

        string rIDzero = "";
        
        for (int i = 0; i < numOptions; i++)
        {
            bool found = false;

            string msg = "";
            string nres = "";

            // First pass takes the first source, from the offset on, that is unused and whose
            // plant isn't on the board; with offset 0 and nothing used, a round of 2 takes the
            // first two imageIds entries.
            for (int j = 0; !found && j < imageIds.Length; j++)
            {
                msg = imageIds[(j + exampleIndex) % imageIds.Length];
                nres = matchings[msg];

                if (!validBoard.Contains(nres) 
                    && !usedExamples.Contains(msg))
                {
                    found = true;

                    validBoard.Add(nres);

                    usedExamples.Add(msg);
                }
            }

            // Once every source is in usedExamples, this fallback takes the first source whose
            // plant isn't on the board, without marking it used.
            if (!found)
            {
                for (int j = 0; !found && j < imageIds.Length; j++)
                {
                    msg = imageIds[j];
                    nres = matchings[msg];

                    if (!validBoard.Contains(nres))
                    {
                        validBoard.Add(nres);
                        

                        found = true;
                    }
                }
            }

            

            var h = AddHandle(
                msg, false,
                nres,
                GetSound(msg),
                vfs.Get<Texture2D>(msg, true)
            );
            
            h.image.color = new Color32(113, 149, 138, 255);

            // While exampleObject is unset, the first source handle made becomes the example
            // start, and its plant id is kept to find the matching plant handle below.
            if (exampleObject == null)
            {
                exampleObject = h.mark.transform;
                rIDzero = nres;
            }


            validAnswersIDs.Add(msg);
        }

        // Shuffling keeps the plant column from lining up in the same order as the sources.
        MathUtils.Shuffle<string>(validAnswersIDs);

        foreach (string validAnswer in validAnswersIDs)
        {
            Debug.Log("right " + validAnswer + " => " + matchings[validAnswer]);

            // Plant handles use the plant id as both id and answer, and their texture key adds
            // "_1".
            var h = AddHandle(
                matchings[validAnswer],                
                true,
                matchings[validAnswer],
                GetSound(matchings[validAnswer]),
                vfs.Get<Texture2D>(matchings[validAnswer] + "_1", true)
            );
            
            // rIDzero stays empty when the example was set in an earlier round, so exampleEnd is
            // then left unchanged.
            if(rIDzero == matchings[validAnswer])
            {
                exampleEnd = h.mark.transform;
            }
        }
    }


    void PutBadge(RectTransform parent, string text = "Text")
    {
        var b = Instantiate(Header);

        b.transform.SetParent(parent);

        // Badge width is the first child's width over 1.6; a 320-wide child gives a 200 by 80
        // badge with font size round(200 / 9) = 22.
        float width = parent.GetChild(0).GetComponent<RectTransform>().sizeDelta.x / 1.6f;

        b.transform.localScale = Vector3.one;

        b.GetComponent<RectTransform>().sizeDelta = new Vector2(width, width / 2.5f);

        // Moving the badge to first sibling places it ahead of the layout's existing items.
        b.transform.SetAsFirstSibling();

        b.GetComponentInChildren<Text>().text = text;

        b.SetActive(true);

        b.GetComponentInChildren<Text>().fontSize = Mathf.RoundToInt(width / 9);
    }

}
