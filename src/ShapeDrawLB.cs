/*
 * Plays shape-drawing patterns in an endless chain. dStart sizes the canvas, adds the levels bar
 * and starts pattern 0, and each completion starts a random pattern with FCompleted as its
 * callback again.
 */
using UnityEngine;



public class ShapeDrawLB : Challenge {
	private GameObject levelsBar;

	public ShapeDrawC sdc;
	private int current_level = 0;
	public NorriRex.Level[] challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1,4),
		new NorriRex.Level(2,4),
		new NorriRex.Level(3,4),
		new NorriRex.Level(4,4) };

	public void FCompleted() {
		sdc.StartPattern( sdc.patterns[ Random.Range( 0, sdc.patterns.Length ) ], FCompleted );
	}
	public void dStart() {
		GetSizesCanvas( gameObject );
		AddLevelsBar( levelsBar, heightCanvas );
		sdc.StartPattern( sdc.patterns[0], FCompleted );
	}
}
