/*
 * Speech bubble that turns toward the AR camera when the camera is found, and shows either its up
 * or its down text. SetUp and SetDown also activate the bubble itself, so it may start hidden.
 */
using UnityEngine;

public class Cover_BN3_Bubble : MonoBehaviour
{
    public GameObject textUp;
    public GameObject textDown;
    public CharacterLook look;
    void Start()
    {
        GameObject cam = GameObject.Find("ARCamera");
        if (cam != null)
        {
            look.target = cam;
            look.delay = 0.5f;
            look.velocity = 0.5f;
        }
    }

    #region CodingSocialTime
    public void SetUp()
    {
        gameObject.SetActive(true);
        textUp.SetActive(true);
        textDown.SetActive(false);
    }
    public void SetDown()
    {
        gameObject.SetActive(true);
        textUp.SetActive(false);
        textDown.SetActive(true);
    }
    #endregion
    
}
