/*
 * Shuffles answers among the drag buttons at start by swapping random pairs, moving each pair's
 * answer and child Word phrase together, then redrawing both labels.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;


public class RandomizeBubbles : MonoBehaviour
{
	public BtnDragable[] bots;
	public ProceduralImage[] ims;

	void swap<T>(ref T a, ref T b) {
		T c = b;
		b = a;
		a = c;
	}
	// Start is called before the first frame update
	void Start()
	{
		for( int i = 0; i < bots.Length + UnityEngine.Random.Range(0, bots.Length); i ++ ) {
			int ai = UnityEngine.Random.Range(0, bots.Length);
			int bi = UnityEngine.Random.Range(0, bots.Length);
			// Bumps the second index so each swap uses two different buttons; with a single button
			// it wraps back onto itself.
			if( ai == bi ) bi = (bi+1)%bots.Length;
			BtnDragable ab = bots[ai];
			BtnDragable bb = bots[bi];
			swap(ref ab.answer, ref bb.answer);

			Word ac = ab.GetComponentInChildren<Word>();
			Word ac2 = bb.GetComponentInChildren<Word>();
			swap(ref ac.word, ref ac2.word);

			Debug.Log("changed " + ai + " " + bi);

			ac.UpdateWord();
			ac2.UpdateWord();
		}
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
