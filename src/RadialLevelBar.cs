/*
 * Animates a radial bar from one level's share of 100 to the next. At 100 it turns the bar yellow
 * and shows the rings.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialLevelBar : MonoBehaviour
{
    bool go = true;

    public Transform loadingBar;

    public Transform textIndicator;

    public Image imgLoadingBar;

    public GameObject rings;

    public float currentAmount;

    public float targetAmount;

    public float speed;

    public void SetValuesByLevel(int level)
    {
        // For example, with 4 levels inc is 25, and level 2 animates from 25 to 50.
        var inc = 100 / NorriRex.Level.levelsInChallenge;

        currentAmount = inc * (level - 1);

        // The last level targets exactly 100 instead of inc * level.
        if(NorriRex.Level.levelsInChallenge == level)
            targetAmount = 100f;
        else
            targetAmount = inc * level;

        Debug.Log("<challenge><completed> RadialLevelBar - SetValuesByLevel() lv: " + level + " " + inc + " " + currentAmount + " " + targetAmount);

        go = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentAmount < targetAmount && go)
        {
            currentAmount += speed * Time.deltaTime;

            // It snaps to the target once within 1 of it, so a target of 100 ends exactly at 100
            // and triggers the colour change below.
            if (currentAmount > targetAmount - 1f)
            {
                go = false;
                currentAmount = targetAmount;
            }

            // The label shows the whole-number part of the current amount.
            textIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString() + " %";

            if (currentAmount == 100f)
            {
                loadingBar.GetComponent<Image>().color = Color.yellow;
                rings.SetActive(true);
            }
        }

        imgLoadingBar.fillAmount = currentAmount / 100;
    }
}
