/*
 * Builds and runs one row of color buttons for a color question. GenerateColors destroys any
 * earlier buttons and shuffles a copy of the candidate colors. It makes sure the correct color
 * sits in the first n slots, then lays out n buttons centred on the palette and scaled to the
 * canvas. Buttons report back through OnCorrectColorPressed or OnIncorrectColorPressed, which play
 * the shared good or bad sound and call the callbacks passed to GenerateColors. Each button takes
 * its clip from the ColorDef clips loaded in Start.
 */
using UnityEngine;

namespace Challenge_VIS_NAT_1 {
public class ColorPalette : MonoBehaviour {
	public RectTransform	canvas;
	public AudioSource		bad_audio;
	public AudioSource		good_audio;

	public float			color_sound_delay = 0.5f;

	private VoidCallback	correct_callb;
	private VoidCallback	incorrect_callb;

	[System.Serializable]
	public class ColorDef {
		public string	color_name;
		public Color	color;
		private AudioClip	audio_clip;
		public void setAudioClip(AudioClip ac) {
			audio_clip = ac;
		}
		public AudioClip getAudioClip() {
			return audio_clip;
		}
	};
	public AudioClip        colorNameCorrect;
	public ColorDef[]	colors;

	// current color buttons
	private ColorButton[]			incorrect_buttons;
	private ColorButton				correct_button;

	public GameObject	button_prefab;
	public float		button_sep = 0.3f;
	public float		button_size = 0.1f;
	public Transform	sizer;

	private RectTransform		rt;

	public Color GetColor(int id) {
		return colors [id].color;
	}

	public void OnCorrectColorPressed() {
		if (incorrect_buttons != null) {
			foreach (ColorButton b in incorrect_buttons) {
				GameObject.Destroy (b.gameObject);
			}
		}
		// Only the correct button is kept. MoveTo gives it a new rest point so its spring glides
		// it to the palette's centre, and disabling it makes further presses do nothing.
		correct_button.MoveTo (transform.position);
		incorrect_buttons = null;

		good_audio.Play ();
		correct_button.enabledB = false;

		if (correct_callb != null) {
			correct_callb ();
		}
	}

	public void OnIncorrectColorPressed() {
		bad_audio.Play ();
		if (incorrect_callb != null) {
			incorrect_callb ();

		}
	}

	void Start () {
        	rt = GetComponent<RectTransform>();
		string str = 
			"Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/C1/Colour/";
		for (int k = 0; k < colors.Length; ++k) {
			ColorDef cd = colors [k];
			// Pink gets a different clip unless FromChile is true. Every other color loads from
			// Resources under the language folder, which gives null if no clip is found there.
			if (cd.color_name == "Pink" && !DataController.instance.FromChile()) {
				cd.setAudioClip (Experience.GetExperienceNameAudio ("rose"));
			} else {
				cd.setAudioClip (Resources.Load (str + cd.color_name) as AudioClip);
			}
		}
	}

	public delegate void VoidCallback();

	// 1 correct + n-1 incorrect
	public void GenerateColors(int correct_color_index, int n, int[] cols,
			VoidCallback _c, VoidCallback _ic) {
		Debug.Log ("<challenge> - GenerateColors()");
		if (correct_button != null) {
			Destroy (correct_button.gameObject);
		}
		if (incorrect_buttons != null) {
			foreach (ColorButton c in incorrect_buttons) {
				Destroy (c.gameObject);
			}
		}
			correct_callb = _c;
			incorrect_callb = _ic;

			// n must be at least 1; this array holds the n-1 wrong buttons.
			incorrect_buttons = new ColorButton[n-1];

		// shuffle color indices
		int incorrect_c = 0;
		int[] col_buf = new int[cols.Length];
		for (int i = 0; i < col_buf.Length; ++i) {
			col_buf [i] = cols [i];
		}
		// Swaps col_buf.Length random pairs, which may repeat or hit the same slot twice.
		for(int rr = 0; rr < col_buf.Length; ++rr) {
			int				k = Random.Range (0, col_buf.Length);
			int				r = Random.Range (0, col_buf.Length);
				int			tmp = col_buf[k];
				col_buf[k] = col_buf[r];
				col_buf[r] = tmp;
		}

		// random pick correct position
		int			correct_pos = - 1;
		// Only the first n slots become buttons, and n larger than cols.Length throws. If the
		// correct index appears there more than once, the last match wins and the others become
		// wrong buttons of the same color.
		for (int i = 0; i < n; ++i) {
				if (col_buf [i] == correct_color_index) {
					correct_pos = i;
				}
		}
		if(correct_pos == -1) {
			correct_pos = Random.Range (0, n);
			col_buf [correct_pos] = correct_color_index;
		}

		for (int i = 0; i < n; ++i) {
				GameObject o = Instantiate (button_prefab);
				o.transform.SetParent (transform);
				ColorButton _button = o.GetComponent<ColorButton>();
				RectTransform brt = o.GetComponent<RectTransform> ();
				float		sp_cor;
				if (canvas.rect.width < canvas.rect.height) {
					// Spacing uses the shorter canvas side. With n = 3 the offsets are -1, 0 and 1
					// times button_sep times that side, so the row is centred. sp_cor then scales
					// the prefab to button_size of that side.
					o.transform.localPosition = 
						new Vector3((i-(n-1)/2.0f)*button_sep*canvas.rect.width,0,0);
					sp_cor = button_size * canvas.rect.width / brt.rect.width;
				} else {
					o.transform.localPosition = 
						new Vector3((i-(n-1)/2.0f)*button_sep*canvas.rect.height,0,0);
					sp_cor = button_size * canvas.rect.height / brt.rect.height;
				}
				brt.localScale = new Vector3 (sp_cor, sp_cor, sp_cor);

				// Init Type ---------
                int ic = col_buf [i]; // Color to instantiate
                ColorDef cd = colors [ic];

		// col_buf holds correct_color_index at correct_pos, so cd already is the correct color
		// here.
		if (i == correct_pos) {
					ic = correct_color_index;

					_button.correct = true;
					correct_button = _button;
                    colorNameCorrect = cd.getAudioClip();
                } else {
					incorrect_buttons [incorrect_c++] = _button;
				}
				_button.parent = this;
				_button.SetColor (cd.color);
                _button.SetAudio(cd.getAudioClip());
            }
	}
}
}
