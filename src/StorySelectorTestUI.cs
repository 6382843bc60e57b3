/*
 * Holds a private copy of the eight story identifiers StoryAudioTest lists in its dropdown.
 */
using UnityEngine;

public class StorySelectorTestUI : MonoBehaviour
{
    string[] stories =
    {
		"K_INTER_My_Pink_Skateboard",
		"K_INTRA_A_Day_Of_Bad_Mood",
		"K_MUS_First_Instrument",
		"K_NAT_Extinction_Dinosaurs",
		"K_VIS_Trembling_Girl",
		"PK_KIN_First_Olympics",
		"PK_LIN_First_Day_School",
		"PK_MAT_Numbers_Cookies",
    };
}
