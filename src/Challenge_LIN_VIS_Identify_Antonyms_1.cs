/*
 * Exposes inspector references to a RelationDynamic and a MemoryDynamic; Start and Update have
 * empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Challenge_LIN_VIS_Identify_Antonyms_1 : MonoBehaviour
{
    public RelationDynamic relationDynamic;
    public MemoryDynamic memoryDynamic;

    void Start(){
    }

    void Update(){
        
    }

    private class ChallengeLevel
    {
        private ChallengeDynamic dynamic;
    }
}
