/*
 * Keeps the session's coin totals and awards coins for finished challenge levels and time bonuses.
 * Each award or removal updates the running total, copies it to the current child through
 * ChildrensController, and saves the roster. coinsWon sums the session's earnings until Clear
 * resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour
{
    /// <summary>
    /// Kept across scene loads by Awake; any later copy destroys itself.
    /// </summary>
    public static CoinsController instance;
    /// <summary>
    /// The child's total; every change here is also written to childPlaying.coins and saved.
    /// </summary>
    public int coins;
    public int coinsNew;
    /// <summary>
    /// Earnings since the last Clear, made of level coins and time bonuses added together.
    /// </summary>
    public int coinsWon;
    public int coinsBonusTime;

    private int currentAmount;
    private int targetAmount;
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Resets only the per-session counters; the coins total is kept.
    /// </summary>
    public void Clear()
    {
        this.coinsWon = 0;
        this.coinsBonusTime = 0;
        this.coinsNew = 0;
    }

    public void AddCoinsInLevelCompleted(int level, UICoinsIndicator coinsIndicator)
    {
        this.AddCoinsByChallenge(level);
        coinsIndicator.textNumbersCoins.text = coins.ToString();
        coinsIndicator.ReviewSizeCoinCounter();
    }
    #region CoinsWhileSuccessLevel
    /// <summary>
    /// Awards coins from a table chosen by Challenge.complexity and level; for example Moderate
    /// level 3 gives 5, and High level 4 gives 13. A level outside 1 to 4, or a complexity not
    /// listed, gives 0.
    /// </summary>
    public void AddCoinsByChallenge(int level)
    {
        coinsNew = 0;
        if (Challenge.complexity == Challenge.TypeComplexity.Low)
        {
            switch (level)
            {
                case 1:
                    coinsNew = 1;
                    break;
                case 2:
                    coinsNew = 2;
                    break;
                case 3:
                    coinsNew = 3;
                    break;
                case 4:
                    coinsNew = 5;
                    break;
            }
        }
        else if (Challenge.complexity == Challenge.TypeComplexity.Moderate)
        {
            switch (level)
            {
                case 1:
                    coinsNew = 2;
                    break;
                case 2:
                    coinsNew = 3;
                    break;
                case 3:
                    coinsNew = 5;
                    break;
                case 4:
                    coinsNew = 8;
                    break;
            }
        }
        else if (Challenge.complexity == Challenge.TypeComplexity.High)
        {
            switch (level)
            {
                case 1:
                    coinsNew = 3;
                    break;
                case 2:
                    coinsNew = 5;
                    break;
                case 3:
                    coinsNew = 8;
                    break;
                case 4:
                    coinsNew = 13;
                    break;
            }
        }

        currentAmount = coins;
        targetAmount = currentAmount + coinsNew;
        coins = targetAmount;
  
        coinsWon += coinsNew;
        Debug.LogWarning("<coins> - AddCoinsByChallenge() lv: " + level + " " + coins + " " + coinsWon);
        ChildrensController.instance.childPlaying.coins = coins;
        ChildrensController.instance.SaveDataChildInUser();
    }

    #endregion

    /// <summary>
    /// The bonus is the part above the base when the base is scaled by a random factor and
    /// truncated. For example, Moderate 18 × 1.5 = 27 gives 9, and Low ranges from 2 (11 × 1.2 =
    /// 13.2) to 6 (11 × 1.6 = 17.6).
    /// </summary>
    public void SetBonusCoinsChallenge()
    {
        float randomFactor = UnityEngine.Random.Range(1.2f, 1.6f);
        int difficulty = 0;
        if (Challenge.complexity == Challenge.TypeComplexity.Low)
        {
            difficulty = 11;
        }
        else if (Challenge.complexity == Challenge.TypeComplexity.Moderate)
        {
            difficulty = 18;
        }
        else if (Challenge.complexity == Challenge.TypeComplexity.High)
        {
            difficulty = 29;
        }
        int targetBonus = (int)(difficulty * randomFactor);
        coinsBonusTime = targetBonus - difficulty;
        coinsWon += coinsBonusTime;

        Debug.Log("<coins><bonus> - SetBonusCoinsChallenge()" + Challenge.complexity + " " + coinsBonusTime + " " + coinsWon);

        // The bonus is added to coins and to the child's saved coins.
        coins += coinsBonusTime;
        ChildrensController.instance.childPlaying.coins = coins;
        ChildrensController.instance.SaveDataChildInUser();
        DataController.instance.SaveUserLogs();
    }

    /// <summary>
    /// Subtracts the amount, then saves the new total to the current child.
    /// </summary>
    public void RemoveCoins( int coinsToRemove)
    {
        int target = coins - coinsToRemove;
        coins = target;
        ChildrensController.instance.childPlaying.coins = coins;
        ChildrensController.instance.SaveDataChildInUser();

    }
}
