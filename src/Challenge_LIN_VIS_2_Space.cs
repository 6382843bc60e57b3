/*
 * Sets up a space-themed challenge when the scene starts. Start marks the challenge as high
 * complexity and measures the canvas. It then sizes the UI rects as fixed percentages of the
 * canvas height, adds a companion audio source routed through mixers, loads English text and
 * starts the challenge timer. GetSizesCanvas runs before ResizeElementsCanvas because the resize
 * reads heightCanvas and widthCanvas.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using NorriRex;

public class Challenge_LIN_VIS_2_Space : Challenge
{
    public int numLv;
    public GameObject levelsBar;
    public NorriRex.Level level;
	
	[HideInInspector]
    public string[] soundsCongratulations = new string[] {"companion_excellent", "companion_very_good", "companion_you_did"};
    
    public NorriRex.Level[] challengeLevels = new NorriRex.Level[] {
        new NorriRex.Level(1, 3), new NorriRex.Level(2, 3), new NorriRex.Level(3, 2), new NorriRex.Level(4, 2)
    };
	
	public float heightPanelWatermark;
	[Header("UI")]
    public RectTransform circleRect;
    public RectTransform letterViewRect;
    public RectTransform panelWatermarkRect;
    public RectTransform cardWinnerRect;



	private void Start() 
	{
        Challenge.complexity = TypeComplexity.High;
		//execute challenge from ChallengeController
		GetSizesCanvas(gameObject);
		ResizeElementsCanvas();
        SetAudiosCompanion();
        DataController.instance.LoadI18NTextEN();
		ChallengeController.instance.PlayTimer();
    }

	void ResizeElementsCanvas()
	{
        // The circle and the winner card use 23 percent of the canvas height and the letter view
        // uses 13 percent, all square. For a canvas height of 1000 that gives 230x230 for the
        // circle and card and 130x130 for the letter view.
        circleRect.sizeDelta = new Vector2(heightCanvas * 23 / 100, heightCanvas * 23 / 100);
        letterViewRect.sizeDelta = new Vector2(heightCanvas * 13 / 100, heightCanvas * 13 / 100);

		// The watermark panel is 10 percent of the canvas height, and its width is the canvas
		// width plus 10, so a 1000 by 1600 canvas gives a 1610 by 100 panel.
		heightPanelWatermark = (heightCanvas * 10) / 100;
        panelWatermarkRect.sizeDelta = new Vector2(widthCanvas + 10, heightPanelWatermark);

        cardWinnerRect.sizeDelta = new Vector2(heightCanvas * 23 / 100, heightCanvas * 23 / 100);
    }

    
	void SetAudiosCompanion()
	{
        // One AudioSource is added, then every AudioSource on the object, including any already
        // there, is collected and routed to the mixers.
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
	}
}
