/*
 * Chains ShapeFillC patterns through challengeLevels. dStart sizes the canvas, adds the levels bar
 * and starts pattern 0. Each completion records a win, moves up when the current level reports a
 * win, and starts a random pattern.
 */
using UnityEngine;

public class ShapeFillLB : Challenge {
	private GameObject levelsBar;

	public ShapeFillC sfc;
	private int current_level = 0;
	public NorriRex.Level[] challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1,4),
		new NorriRex.Level(2,4),
		new NorriRex.Level(3,4),
		new NorriRex.Level(4,4) };

	public void FCompleted() {
		challengeLevels[current_level].AddWinInLevel();
		// current_level is capped at challengeLevels.Length - 1, so it stays on the last
		// level.
		if(challengeLevels[current_level].CheckIfWin() && current_level < challengeLevels.Length - 1)
			current_level++;

		// With int bounds the upper limit is exclusive, so nP is always a valid index.
		int nP = Random.Range( 0, sfc.patterns.Length);
		sfc.StartPattern( sfc.patterns[ nP ], FCompleted );
	}
	public void dStart() {
		GetSizesCanvas( gameObject );
		AddLevelsBar( levelsBar, heightCanvas );
		sfc.StartPattern( sfc.patterns[0], FCompleted );
	}
}
