/*
 * Holds references to the ball, food and scale for other code to use. It hides the phase-two
 * objects at start and shows them again when EnableElements is called.
 */
using UnityEngine;

public class Feed_Pet_World : MonoBehaviour
{
    public GameObject[] phaseTwoElements;
    public Feed_Pet_Ball ball;
    public Feed_Pet_Food food;
    public Feed_Pet_Scale scale;
    private void Start()
    {
        foreach(GameObject a in phaseTwoElements)
        {
            a.SetActive(false);
        }
    }

    public void EnableElements()
    {
        foreach (GameObject a in phaseTwoElements)
        {
            a.SetActive(true);
        }
    }
}
