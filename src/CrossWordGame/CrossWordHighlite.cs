/*
 * Holds crossword entry data and the clickable highlight that selects an entry for typing.
 * Clicking a highlight makes it the engine's selection, tints it while hiding the others, resets
 * the input field and the word's cells, and notifies eventsCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace CrossWordGame
{
    [System.Serializable]
    public class CrossWord
    {

        public string word;
        public string description;

        /// <summary>
        /// Set by CrossWordEngine.Initialize once a word has been tried against a base letter.
        /// </summary>
        [System.NonSerialized]
        public bool picked;
    }

	public class CrossWordHighlite 
	{
		CrossWordEngine engine;
		public CrossWord crossWord;
		public GameObject go;
		public RectTransform rt;
		Button bt;
		GameObject eventsCallback;
		Image img;

		public CrossWordHighlite(CrossWordEngine engine, CrossWord id, GameObject go, RectTransform rt, GameObject eventsCallback)
		{
			this.engine = engine;
			this.crossWord = id;
			this.go = go;
			this.rt = rt;
			img = go.GetComponent<Image>();
			bt = go.GetComponent<Button>();

			bt.onClick.AddListener(OnClickCrossWord);
			this.eventsCallback = eventsCallback;
	
		}

		public void OnClickCrossWord()
		{
			foreach (CrossWordHighlite c in engine.highLights)
			{
				if (c == this)
				{
					//Select this one
					engine.wordSelected = c.crossWord;
					engine.current = c;
					c.Show();

				}
				else
				{
					c.Hide();
				}

			}

			// Emptied and focused so the next keystrokes start a fresh answer.
			engine.uiInput.text = "";
			engine.uiInput.Select();
			engine.uiInput.ActivateInputField();


			GameObject[] entries = null;
			foreach (CrossWordCharSequence seq in engine.usedWords)
			{

				if (seq.word == engine.wordSelected)

				{

					entries = seq.chars.ToArray();
					break;
				}
			}

			foreach (GameObject g in entries)
			{

				g.transform.GetChild(0).GetComponent<Text>().text = "";
			}

			eventsCallback.SendMessage("OnClickCrossWord", this);
		}

		public void Show()
		{
			var c = UIViewsController.instance.GetColorPleIQ("green");

			// Alpha 50 of 255 keeps the tint faint; Hide sets alpha 0 but leaves the object
			// active.
			img.color = new Color32(c.r, c.g, c.b, 50);
		}

		public void Hide()
		{
			img.color = new Color32(0, 0, 0, 0);
		}

	}

}
