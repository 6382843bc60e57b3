/*
 * Draws a row of level indicators joined by fill bars for a level-by-level progress display.
 * Setting currentLevel rebuilds the whole display: earlier levels are marked checked and fully
 * filled, and the current level is highlighted. Setting currentSubLevel fills the bar after the
 * current level in steps. Those steps are configured per level through SetUpLevel.
 */
using UnityEngine;
using UnityEngine.UI;


public class ProgressBar : MonoBehaviour
{
    
    public int maxLevels
    {
        get
        {
            return _maxLevels;
        }
    }

    public int currentLevel
    {
        get
        {
            return _currentLevel;
        }
        set
        {
            // Every indicator and fill is reset first, so lowering the level also clears marks
            // left by a higher one.
            for(int i = 0; i < _maxLevels; ++i)
            {
                indicators[i].sprite = spriteWhiteCircle;
                indicators[i].transform.localScale = new Vector3(initialScale, initialScale, 1f);
            }

            for (int i = 0; i < imageProgress.Length; ++i)
            {
                imageProgress[i].fillAmount = 0;
            }

            // The level is clamped between 0 and _maxLevels. A level of 0 leaves everything blank
            // and keeps the previous sub-level.
            _currentLevel = Mathf.Clamp(value, 0, _maxLevels);

            if (_currentLevel < 1)
                return;

            _currentSubLevel = 0;
            
            indicators[_currentLevel - 1].sprite = spriteCurrentCircle;

            for (int i = 0; i < _currentLevel-1; ++i)
            {
                indicators[i].sprite = spriteCheckedCircle;
                imageProgress[i].fillAmount = 1;
            }

            // Example: level 3 of 4 checks indicators 0 and 1, fills bars 0 and 1, and shows
            // indicator 2 as current at highlightScale.
            indicators[_currentLevel - 1].transform.localScale = new Vector3(highlightScale, highlightScale, 1f); 
        }
    }

    public int currentSubLevel
    {
        get
        {
            return _currentSubLevel;
        }
        set
        {
            if (_currentLevel < 1)
                return;
            
            // Example: after SetUpLevel(2, 4), level 2 with sub-level 3 fills bar 1 to 0.75. The
            // last level has no following bar, so nothing is filled for it.
            _currentSubLevel = Mathf.Clamp(value, 0, _subLevels[_currentLevel-1]);

            float stepDiff = _levelDiff[_currentLevel-1] * _currentSubLevel;

            if (_currentLevel < _maxLevels)
            {
                imageProgress[_currentLevel - 1].fillAmount = stepDiff;
            }
        }
    }

	public Image imageBackground;
	public Image[] imageProgress;
	public Sprite spriteWhiteCircle;
	public Sprite spriteCurrentCircle;
	public Sprite spriteCheckedCircle;
	public float initialScale = 0.6f;
	public float highlightScale = 1.0f;

	private int _maxLevels = 4;
    private int _currentLevel = 0;
	private int _currentSubLevel = 0; //how many steps has inside the level

	//Sprite Objects
	[Header("Sprite Objects")]
	public Image[] indicators;

	//Internal
	private float _increment;
	private float[] _levelDiff;
	private int[] _subLevels;


	void Awake()
    {
		// Runs with level 0, so the setter returns before any indicator is marked.
		SetUp(_maxLevels,_currentLevel);
	}

	private void SetUp(int maxSteps,int steps = 0)
    {
		_increment = 1.0f / maxSteps;

        _maxLevels = maxSteps;
		
		// The setter uses only indicators and imageProgress, so it can run before _levelDiff and
		// _subLevels are created.
		currentLevel = steps;

		_levelDiff = new float[_maxLevels+1];

        _subLevels = new int[_maxLevels+1];

		for(int i = 0; i < _maxLevels;++i)
        {
            // Default step for a level with one sub-level. SetUpLevel replaces it with 1/steps.
            _levelDiff[i] = 33.3f;
            _subLevels[i] = 1;

        }
	}

    public void SetUpLevel(int level, int steps)
    {
        level = Mathf.Clamp(level, 1, _maxLevels);

        // The level is 1-based and clamped, so an out-of-range level updates the first or last
        // entry.
        _levelDiff[level-1] = (1.0f/steps);
        _subLevels[level - 1] = steps;
    }

    public void Hide()
    {
        imageBackground.enabled = false;
        for(int i = 0; i < imageProgress.Length; ++i)
        {
            imageProgress[i].enabled = false;
        }

        for (int i = 0; i < indicators.Length; ++i)
        {
            indicators[i].enabled = false;
        }
    }

    public void Show()
    {
        imageBackground.enabled = true;

        for (int i = 0; i < imageProgress.Length; ++i)
        {
            imageProgress[i].enabled = true;
        }

        for (int i = 0; i < indicators.Length; ++i)
        {
            indicators[i].enabled = true;
        }

    }

    public bool IsLevelEnd()
    {
        return _subLevels[_currentLevel - 1] == _currentSubLevel;
    }

}
