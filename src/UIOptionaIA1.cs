/*
 * Answer slot that accepts a UIDragIA1 whose value equals its own, ignoring case, then shows its
 * hidden value object, hides the token and reports the result to
 * Challenge_LIN_VIS_Identify_Article_1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionaIA1 : MonoBehaviour
{
  public GameObject   valueGo;
  public RectTransform line;
  public Text         textValue;

  private string value;
  
  private void Awake()
  {
    valueGo.SetActive(false);
  }

  public void Set(string v, Vector2 colSize, int fontSize, bool ucFirst)
  {
    value = v.ToLower();

    textValue.text     = ucFirst ? v.ToLower().UCFirst() : v.ToLower() ;
    textValue.fontSize = fontSize;
    
    
    if (line != null)
    {
      // The underline is a twentieth of the slot height with a floor of 1: height 100 gives 5,
      // height 10 gives 1.
      float lineThickness = colSize.y / 20f;
      if (lineThickness < 1f) lineThickness = 1f;
      line.sizeDelta = new Vector2(line.sizeDelta.x, lineThickness);
    }
    
    this.GetComponent<BoxCollider2D>().size = colSize * 0.8f;
  }

  public void OnDrop(UIDragIA1 dropped)
  {
    if (dropped.value.ToLower() == value.ToLower())
    {
      valueGo.SetActive(true);
      dropped.gameObject.SetActive(false);

      Challenge_LIN_VIS_Identify_Article_1.instance.OnCorrect(dropped.value.ToLower());
    }
    else
    {
      Challenge_LIN_VIS_Identify_Article_1.instance.OnWrong(dropped.value.ToLower());
    }
  }

  public void Restart()
  {
    valueGo.SetActive(false);
  }
}
