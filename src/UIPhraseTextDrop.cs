/*
 * Holds a phrase in two forms, one with the article hidden by underscores and one complete, and
 * reports drops compared with the article to Challenge_LIN_VIS_Identify_Article_1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPhraseTextDrop : MonoBehaviour
{
  private string value;
  private string pHidden;
  private string pCompleted;

  public void Set(string article, string phrase, bool replaceArticle = false)
  {

    string underscores = "";
    for (int i = 0; i < article.ToString().Length; i++)
    {
      underscores += "_";
    }

    // Article "el" with phrase "veo|el|sol" gives the hidden "veo <color=black>__</color> sol."
    // and the completed "veo el sol."; every word matching the article, ignoring case, is hidden.
    if (replaceArticle)
    {
      string autonomous = "";
      phrase = phrase.Replace("|", " ");
      foreach (string item in phrase.Split(' '))
      {
        if (item.ToLower() == article.ToLower())
        {
          autonomous += "<color=black>" + underscores + "</color> ";
        }
        else
        {
          autonomous += item + " ";
        }
      }

      pHidden    = autonomous.Trim() + ".";
      pCompleted = phrase + ".";
    }
    else
    {
      // Without replacement, the underscores go before the phrase and the completed form puts the
      // article first after UCFirst.
      pHidden    = "<color=black>" + underscores + "</color> " + phrase + ".";
      pCompleted = article.ToString().ToLower().UCFirst() + " " + phrase + ".";
    }

    value = article.ToString().ToLower();
    // The drop collider takes the RectTransform's current size, so Set has to run after the layout
    // has sized this object.
    gameObject.GetComponent<BoxCollider2D>().size = gameObject.GetComponent<RectTransform>().sizeDelta;
  }

  public void OnDrop(UIDragIA1 dropped)
  {
    if (dropped.value.ToLower() == value.ToLower())
    {
      Challenge_LIN_VIS_Identify_Article_1.instance.OnCorrect(dropped.value.ToLower());
    }
    else
    {
      Challenge_LIN_VIS_Identify_Article_1.instance.OnWrong(dropped.value.ToLower());
    }
  }

  public string GetValue()
  {
    return value;
  }

  public string GetHiddenPhrase()
  {
    return pHidden;
  }

  public string GetCompletedPhrase()
  {
    return pCompleted;
  }
}
