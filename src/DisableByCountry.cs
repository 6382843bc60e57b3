/*
 * On Start, hides its GameObject based on DataController.FromChile(). With disableByEquals set it
 * hides in Chile; otherwise it hides everywhere else.
 */
using UnityEngine;

public class DisableByCountry : MonoBehaviour {

    public bool disableByEquals;
    public string countryToDisable;

    void Start()
    {
        if(disableByEquals)
        {
            if (DataController.instance.FromChile())
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (!DataController.instance.FromChile())
            {
                gameObject.SetActive(false);
            }
        }
    }
}
