/*
 * Lets the player trace a letter, number or shape over a guide image and checks each stroke
 * against a stored pattern. SetLetter loads the image, the sound and a stroke file. The file holds
 * polylines in a space where the rect's shorter side spans 0..1 and the longer side spans 0..ax or
 * 0..ay. Init must run once before Update does anything. After that, Update either animates the
 * pattern as an example or records the pointer, has DStrokeTester judge the stroke, and pauses for
 * step_time after each good or bad result. Before Update moves on, it fires the segment, fail and
 * win callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using System.Globalization;

public class Challenge_C2_Draw : Experience
{
	public delegate void Callback ();
	public delegate void CallbackF (float f);
	
	/// <summary>
	/// Hooks set from outside: pre_fail runs as soon as a stroke is rejected, post_fail after the
	/// feedback pause, segment_completed after each accepted segment, and pre_win then win at the
	/// end of the last two pauses once every segment is done.
	/// </summary>
	Callback win_callback;
	Callback pre_fail_callback;
	Callback post_fail_callback;
	Callback pre_win_callback;
	Callback segment_completed_callback;

	/// <summary>
	/// Speed of the example animation in pattern units per second along each polyline piece.
	/// </summary>
	public float veloc = 1;
	public int w = 256;
	public int h = 256;
	public Color bad_color = new Color (1, 0, 0, 1);
	public Color good_color = new Color (0, 1, 0, 1);
	public Color draw_color = new Color (0, 0, 1, 1);
	public Color example_color = new Color (0, 1, 1, 1);
	public Color base_color = new Color(0, 1, 1, 1);

	public Material blit_mat;
    Vector2[][] points;
	/// <summary>
	/// s_i indexes the current stroke segment in points, s_j the current piece of that segment
	/// while an example plays, and t is the 0..1 spline parameter along that piece.
	/// </summary>
	int s_i;
	int s_j;
	float t;
	RectTransform rec;
	/// <summary>
	/// ww is the rect's shorter side in pixels; ax and ay are width/ww and height/ww, so one of
	/// them is 1 and the other is the aspect ratio.
	/// </summary>
	float ww;
	float ax;
	float ay;
	public RawImage letter_image;
	/// <summary>
	/// 0 replays the segment example before every segment and after a miss, 1 replays it only after
	/// a miss, 2 just moves the guide back to the start after a miss; below 3 the whole pattern is
	/// animated first when a letter loads.
	/// </summary>
	public int difficulty;
	bool right;
	Rect screen_rec;
	Rect world_rec;
	Vector2 ap;
	bool drag;
	public bool sample_at_begin = true;
	/// <summary>
	/// Fraction of the smaller screen dimension within which a press counts as touching the guide
	/// point.
	/// </summary>
	public float guide_radius = 0.1f;
	/// <summary>
	/// Seconds each good or bad feedback object stays visible, during which Update ignores input.
	/// </summary>
	public float step_time = 2;

	public RTCanvas draw_canvas;
	public RTCanvas base_canvas;
	public RectTransform guide_point;
	
	public GameObject bad_object;
	public GameObject good_object;
	public GameObject letter_object;
	
	/// <summary>
	/// Remaining feedback pause; Update only counts it down while it is positive.
	/// </summary>
	float acc_time;
	
	Vector2 [] check_points;

	public string letter = "A";

	public bool draw_enabled = true;
	public bool displayBackgroundColor = true;
	
	int pch;

	//Public fields
	public int fail_count;
	/// <summary>
	/// Sum of pointer-to-pattern distances while tracing, turned into a mean per sampled point when
	/// the last segment is accepted.
	/// </summary>
	public float error;

	int point_count;

	GameObject last_object;

	/// <summary>
	/// True while the whole pattern (all segments in order) is being animated; playing_sample alone
	/// means only the current segment is animated.
	/// </summary>
	bool play_all_sample;
	
	/// <summary>
	/// 2 means all segments were accepted and the good_job object is still to be shown, 1 means the
	/// win callback is still to run, 0 means nothing is pending.
	/// </summary>
	int new_letter;

	/// <summary>
	/// End of the last line drawn by the example animation, used as the start of the next line.
	/// </summary>
	Vector2 aps;

	bool playing_sample;

	bool started;

	public GameObject good_job;

	/// <summary>
	/// Distance sum and sample count for the current segment, added into error and point_count only
	/// if the segment is accepted.
	/// </summary>
	float pdi;
	int pc;

	public Challenge_C2 challengeC2;

    public void SetPreWinCallback(Callback c)
    {
		pre_win_callback = c;
    }
    public void SetWinCallback(Callback c)
    {
		win_callback = c;
    }
	
	public void SetPreFailCallback(Callback c)
	{
		pre_fail_callback = c;
	}

	public void SetPostFailCallback(Callback c)
	{
		post_fail_callback = c;
	}

	UnityEngine.UI.Image backgroundLetter;

	public void SetSegmentCompletedCallback(Callback c)
	{
		segment_completed_callback = c;
	}

	public bool Started {
		get {
			return started;
		}
	}

	DStrokeTester tester;

	/// <summary>
	/// Sizes the canvases from the on-screen rect: for an 800x400 pixel rect, ww=400, ax=2, ay=1,
	/// ww is capped to 256, so both canvases become 512x256. It throws if called a second time, and
	/// it needs objects named "CanvasChallengeDoubleView" and, when displayBackgroundColor is set,
	/// "Background Letter" in the scene.
	/// </summary>
	public void Init()
	{
		if (started)
			throw new UnityException ("why are you starting this again?");
		started = true;
		rec = GetComponent<RectTransform>();
		ComputeRE();
		
		w = (int)screen_rec.width;
		h = (int)screen_rec.height;
		ww = Mathf.Min (w, h);
		ax = w / ww;
		ay = h / ww;
		ww = Mathf.Min (ww, 256);          
		w = (int)(ax * ww);
		h = (int)(ay * ww);

		tester = new DStrokeTester();
		letter_image.uvRect = new Rect (0, 0, ax, ay);
		
		// challengeC2 supplies the audio sources used by the sound methods, so they fail if this
		// lookup finds nothing.
		challengeC2 = GameObject.Find ("CanvasChallengeDoubleView").GetComponent<Challenge_C2> ();

		if (displayBackgroundColor)
		{
			backgroundLetter = GameObject.Find ("Background Letter").GetComponent<UnityEngine.UI.Image> ();
		}

		
		
		draw_canvas.Init (w, h);
		
		base_canvas.Init (w, h);
		
		// The canvases must be initialised before SetLetter, because SetLetter clears base_canvas
		// and draws the first example.
		if (letter != "")
			SetLetter (letter);
		
		base_canvas.SetColor (base_color);
	}
	
	
	/// <summary>
	/// Extends the current feedback pause; it has no effect on input once acc_time is already zero
	/// or below.
	/// </summary>
	public void AddTime(float t)
	{
		acc_time += t;
	}

	/// <summary>
	/// Stores whether the guide point was visible so EnableDraw can restore exactly that state.
	/// </summary>
	public void DisableDraw()
	{
		draw_enabled = false;
		last_gp_active = guide_point.gameObject.activeSelf;
		guide_point.gameObject.SetActive (false);
	}

	/// <summary>
	/// onlySamples sets onlyAllTraces, which makes the later reset after the full example skip the
	/// per-segment example at difficulty 0.
	/// </summary>
	public void EnableDraw(bool onlySamples=false)
	{
		onlyAllTraces = onlySamples;
		draw_enabled = true;
		guide_point.gameObject.SetActive (last_gp_active);
	}
	
	void ShowPoint(bool show)
	{
		guide_point.gameObject.SetActive (show);
	}

    /// <summary>
    /// sounds[0] holds the clip of the current element; it is not restarted if already playing.
    /// </summary>
    void PlaySoundElement()
    {
        if (!this.challengeC2.sounds[0].isPlaying)
        {
            this.challengeC2.sounds[0].Play();
        }
    }

    /// <summary>
    /// sounds[1] gives success or error feedback; if it is still playing, neither the clip nor
    /// playback changes.
    /// </summary>
    void PlaySoundResult(bool correct)
    {
        if (!this.challengeC2.sounds[1].isPlaying)
        {
            if (correct)
            {
                this.challengeC2.sounds[1].clip = GetAudioClip("Touch/card_success", "EN");
            }
            else
            {
                this.challengeC2.sounds[1].clip = GetAudioClip("Touch/card_wrong", "EN");
            }

            this.challengeC2.sounds[1].Play();
        }
    }

	public static string numCaseNumber;

	/// <summary>
	/// Picks the clip for sounds[0] by challenge type: shapes parse l as an int for their audio
	/// name, numbers may use the static numCaseNumber instead of l, and letters use either the
	/// spoken letter or, for consonants outside normal non-school and PleIQ modes, a phonetic clip.
	/// </summary>
	void SetSoundLetter(string l)
    {
        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
			this.challengeC2.sounds[0].clip = GetAudioClipTeacherShape (challengeC2.GetShapeInfo(int.Parse(l)).nameAudio);
        }
        else
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {

            if (DataController.instance.IsNormalMode() && !DataController.instance.IsASchool())
            {
                // In this mode and with cardTwoObjects, the clip is replaced only while sounds[0]
                // is silent, so a playing number sound is not cut off.
                if (Challenge_C2.numLv >= 2)
                {
                    if (!this.challengeC2.sounds[0].isPlaying)
                    {
                        this.challengeC2.sounds[0].clip = GetAudioClipTeacherNumber (numCaseNumber);
                    }
                }
                else
                {
                    this.challengeC2.sounds[0].clip = GetAudioClipTeacherNumber (l);
                }
            }
            else if (UIGridGenericCard.cardTwoObjects)
            {
                if (!this.challengeC2.sounds[0].isPlaying)
                {
                    this.challengeC2.sounds[0].clip = GetAudioClipTeacherNumber (numCaseNumber);
                }
            }
            else
            {
                this.challengeC2.sounds[0].clip = GetAudioClipTeacherNumber (l);
            }

        }
        else
        {
            challengeC2.uIButtonFoneticSound.SetLetterSound(l);
                if (DataController.instance.IsNormalMode() && !DataController.instance.IsASchool())
                {
                    this.challengeC2.sounds[0].clip = GetAudioClipTeacherLetter(l);
                }
                else
                {
                    if (DataController.instance.IsPleIQMode())
                    {
                        this.challengeC2.sounds[0].clip = GetAudioClipTeacherLetter(l);
                    }
                    else
                    {
                        if (IsAConsonant(l))
                        {
                            this.challengeC2.sounds[0].clip = GetAudioClipAlphabetPhonetic(ReviewConsonantString(l.ToLower()));
                        }
                        else
                        {
                            this.challengeC2.sounds[0].clip = GetAudioClipTeacherLetter(l);
                        }
                    }
                }
        }
    }

    bool last_gp_active;
	
	static Dictionary<string, HashSet<string>> perCountryPatternVariations = new Dictionary<string, HashSet<string>> () {
		{
			"co", new HashSet<string>()
			{
				"a", "f", "M"
			}
		},
	};

	public bool completedDraw = false;

	/**
     * If true - onlyAllTraces - all traces will be display and the child will soon drag the finger.
    */
	[HideInInspector]
	public bool onlyAllTraces = false;
	/// <summary>
	/// When this component's full example ends while sibling is still playing its own, this one
	/// hides its guide and advances the sibling's example from its own UpdateExample.
	/// </summary>
	public Challenge_C2_Draw sibling = null;

	/// <summary>
	/// Loads everything for one element and resets the per-letter statistics; it is called from
	/// Init when letter is not empty, and can be called again for a new element.
	/// </summary>
	public void SetLetter(string name)
	{
		UnityEngine.Debug.LogWarning ("<challenge><draw> - SetLetter() " + name + " for " + ChallengeController.instance.challengePlayed );
		completedDraw = false;
		
		last_gp_active = true;
		
		ShowPoint (draw_enabled);
		// In Spanish the pattern and sound for "Ñ" are stored under the name "NN".
		
		if (WelveLorInfo.instance.LANGUAGE_APP == "ES" && name == "Ñ") {
			name = "NN";
		}
		
		SetSoundLetter (name);
		PlaySoundElement ();
		
		TextAsset textFile = null;
		
		// Numbers and shapes take their texture from ABManager by name; letters use upper or lower
		// case per challenge type, and any other challenge falls back to uppercase.
		if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
		{
			letter_image.texture = ABManager.GetInstance ().GetAsset<Texture> (name);
			textFile = Resources.Load(WelveLorInfo.GetNumbersPatternsPath()+name) as TextAsset;
		}
		else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
			letter_image.texture = ABManager.GetInstance ().GetAsset<Texture> (name);
			textFile = Resources.Load(WelveLorInfo.GetShapesPatternsPath() +name) as TextAsset;
        }
        else if (ChallengeController.instance.challengePlayed.Contains("Uppercase"))
		{
			letter_image.texture = GetLetterImageVariant (name.ToUpper(),"");
			textFile = GetLetterPatternVariant( WelveLorInfo.GetLettersPatternsUppercasePath()+name.ToUpper() );
		}
		else if (ChallengeController.instance.challengePlayed.Contains("Lowercase"))
		{
			letter_image.texture = GetLetterImageVariant (name.ToLower(),"");
			textFile = GetLetterPatternVariant( WelveLorInfo.GetLettersPatternsLowercasePath()+name.ToLower() );
		}
		else
        {
			letter_image.texture = GetLetterImageVariant (name.ToUpper(),"");
			textFile = GetLetterPatternVariant( WelveLorInfo.GetLettersPatternsUppercasePath()+name.ToUpper() );
		}
		
		if (letter_image.texture == null) {
			UnityEngine.Debug.LogError ("<challenge><draw> - SetLetter letter_image.texture is null");
		}

		if (textFile == null) {
			UnityEngine.Debug.LogError ("<challenge><draw> - SetLetter textFile is null");
		}
		
		base_canvas.Clear ();
		// readStroke parses the pattern, and SetStroke stores it and starts the example or places
		// the guide, depending on difficulty.
		SetStroke(readStroke(textFile.text));
		
		// Resets the miss count and error statistics and computes the length of the first segment.
		fail_count = 0;
		error = 0;
		point_count = 0;
		pdi = 0;
		pc = 0;
		updateCPs ();

		if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
		{
			if (displayBackgroundColor)
			{
				backgroundLetter.color = WelveLorInfo.GetNumberColorInCube (name[0].ToString());
			}
		}
		else if (displayBackgroundColor)
		{
			if (ChallengeController.instance.challengePlayed.Contains ("Shape"))
			{
                // Shape names longer than one character are parsed whole, otherwise only the first
                // character is used to look up the segment colour.
                if (name.Length > 1)
                {
                    backgroundLetter.color = WelveLorInfo.GetNumberColorInCube (WelveLorInfo.GetNumberSegmentShape (int.Parse (name)));
                } else 
                {
					backgroundLetter.color = WelveLorInfo.GetNumberColorInCube (WelveLorInfo.GetNumberSegmentShape (int.Parse (name [0].ToString ())));

                }
			}
			else
			{
				backgroundLetter.color = WelveLorInfo.GetLetterColorInCube (name[0]);
			}
		}
	}

    /// <summary>
    /// Draws one frame of the running example. Once it has finished, it hands over to the sibling
    /// if the sibling is still playing its full example. Otherwise it ends the full playback,
    /// rewinds to the first segment and clears the drawing canvas.
    /// </summary>
    void UpdateExample()
	{
		if (playing_sample) 
		{
			draw_canvas.SetColor (example_color);
			draw_canvas.Begin ();
			UpdateStroke ();
			draw_canvas.End ();
		}

		if (!playing_sample) 
		{
			if (sibling != null && sibling.play_all_sample) 
			{
				guide_point.gameObject.SetActive (false); 
				sibling.UpdateExample ();
				sibling.guide_point.gameObject.SetActive (sibling.play_all_sample); 
			} 
			else 
			{
                guide_point.gameObject.SetActive(true);
					play_all_sample = false;
                      s_i = 0;
                      s_j = 0;
                      draw_canvas.Clear();

                      // At difficulty 0 with more than one segment, the first segment is animated
                      // again on its own unless onlyAllTraces is set; in every other case the
                      // guide waits at the start of segment 0.
                      if (difficulty == 0 && points.Length > 1)
                      {
                          if (!onlyAllTraces)
                              StartSample();
                          else 
                          {
                              setGuidePoint(points[s_i][0]);
                          }
                          
                      }
                      else
                      {
						if (onlyAllTraces) {
							setGuidePoint(points [s_i] [0]);
						} 
						else {
							setGuidePoint (points [s_i] [0]);
						}
                      }
			}
			return;
		}
	}

    bool fail = false;
	
	/// <summary>
	/// Runs once per frame in this order: the feedback pause, then example playback, then live
	/// tracing with its pass/fail check.
	/// </summary>
	void Update()
	{
		if (!started)
			return;

		if (!draw_enabled)
			return;
		
		// Pointer position in pattern space, e.g. with ax=2 a press at the rect's right edge gives
		// x=2.
		Vector2 mp = cvt(Input.mousePosition);

		// When the pause ends: hide the feedback, restore the guide unless the letter is complete,
		// clear the stroke just drawn, then move new_letter one step (2 shows good_job and
		// restarts the pause, 1 fires the win callback).
		if (acc_time > 0)
		{
			acc_time -= Time.deltaTime;
			if (acc_time <= 0)
			{
				if (last_object)
					last_object.SetActive (false);

				if(completedDraw != true)
				{
					ShowPoint(true);
				}
				else
				{
					ShowPoint(false);
				}

				draw_canvas.Clear();

				if(new_letter == 2)
				{
					new_letter = 1;

					showObject(good_job);

					if (pre_win_callback != null)
						pre_win_callback ();

					completedDraw = true;

                    Debug.Log("<number> - completedDraw");
                }
				else
					if (new_letter == 1)
				{
					OnLetterCompleted ();
					new_letter = 0;
				}

                // post_fail runs only after the bad feedback has been shown for step_time.
                if(fail)
                {
                    if (post_fail_callback != null)
                    {
                        post_fail_callback();
                    }
                    fail = false;
                }
			}
			return;
		}
		
		if (play_all_sample) {
			
			UpdateExample ();
			return;

		} else
		if (playing_sample) {
			draw_canvas.SetColor (example_color);
			draw_canvas.Begin ();
			UpdateStroke ();
			draw_canvas.End ();
		} else {
			draw_canvas.SetColor (draw_color);
			draw_canvas.Begin ();

			// While dragging, a line is drawn from the last frame's pointer to the current one,
			// the tester is fed the point, and the distance from the current segment's polyline
			// goes into pdi.
			if (drag)
			{
				draw_canvas.DrawLineF (ap, mp);
				tester.TraceStroke2(mp);
				draw_canvas.DrawLineF(tester.last_bp, tester.last_bp);
				pdi += pointDistance(mp);
				pc++;
			}

			if (Input.GetMouseButtonDown (0)) { // Começa o traço
				// A press counts only near the guide point; it links the press to the segment
				// start and moves the guide to the segment end as the target.
				if (inGuide (mp)) {
					if (!completedDraw) {
						right = true;
						drag = true;
						draw_canvas.DrawLineF (mp, points [s_i] [0]);
						setGuidePoint (points [s_i] [points [s_i].Length - 1]);
						tester.BeginStroke (mp);
					}
				}
			}

			draw_canvas.End ();

			// A stroke ends when the button is released or when the tester reports its end on its
			// own.
			if (Input.GetMouseButtonUp (0) || tester.ended) { // Traço finalizado
				if (drag) {
					drag = false;

					tester.Evaluate ();

					// On success, the line is snapped to the segment's end and the drawing is
					// copied onto base_canvas, so accepted segments stay visible after draw_canvas
					// is cleared.
					if (tester.valid && tester.ended) { // Valida o traço

						draw_canvas.Begin ();
						draw_canvas.DrawLineF (mp, points [s_i] [points [s_i].Length - 1]);
						draw_canvas.End ();

						base_canvas.Blit (draw_canvas);

						s_i++;

						error += pdi;
						point_count += pc;
						pdi = 0;
						pc=0;
						if (s_i == points.Length) {
							new_letter = 2;	//	Nova letra
							// Mean error per sample, e.g. segments with pdi 0.5 over 10 samples
							// and 0.3 over 5 give 0.8/15, about 0.053.
							error /= point_count;
							showObject (good_object);
							PlaySoundResult (true);
						} else {
							tester.SetStroke (points [s_i]);
							updateCPs();
							showObject (good_object);
							PlaySoundResult (true);
                            if (difficulty == 0)
                            {
                                StartSample();
                            }
                            else
                            {
                                restartSegment();
                            }
							
						}
						draw_canvas.SetColor (good_color); 
                        if (segment_completed_callback != null)
                            segment_completed_callback();

					} else {
						UnityEngine.Debug.Log("BAD SEGMENT");
						// On a miss, the stats for that try are thrown away by resetting pdi and
						// pc. The segment is then replayed or the guide is moved back to the
						// segment's start.
						if (difficulty < 2)
							StartSample ();
						else
							setGuidePoint (points [s_i] [0]);
						draw_lg = 0;
						fail_count += 1;
						drag = false;
						
						showObject (bad_object);
						PlaySoundResult (false);
						draw_canvas.SetColor (bad_color);
                        fail = true;
						if (pre_fail_callback != null)
							pre_fail_callback ();
					}
				}
			}
		}

		// ap holds this frame's pointer as the start of next frame's drag line; the pause and
		// example paths return before reaching it.
		ap = mp;
	}

	/// <summary>
	/// Recomputes the rect's bounding boxes in world space and in screen pixels from its four
	/// corners, and with them ax and ay. It runs on every coordinate conversion, so moving or
	/// resizing the rect is followed. It also overwrites w and h with the unclamped pixel size.
	/// </summary>
	void ComputeRE()
	{
		Vector3[] v  = new Vector3[4];
		rec.GetWorldCorners(v);
		
		float xmax = float.NegativeInfinity;
		float xmin = float.PositiveInfinity;
		
		float ymax = float.NegativeInfinity;
		float ymin = float.PositiveInfinity;
		
        float wxmin = float.PositiveInfinity;
        float wxmax = float.NegativeInfinity;
        float wymin = float.PositiveInfinity;
        float wymax = float.NegativeInfinity;
		
        for(int i=0; i<4; i++)
        {
			if(wxmin > v[i].x)
				wxmin = v[i].x;
			if(wxmax < v[i].x)
				wxmax = v[i].x;
			if(wymin > v[i].y)
				wymin = v[i].y;
			if(wymax < v[i].y)
				wymax = v[i].y;
			
            // A null camera converts as for a screen-space overlay canvas.
            Vector3 cpos = RectTransformUtility.WorldToScreenPoint(null, v[i]);
            if(cpos.x < xmin)
                xmin = cpos.x;
            if(cpos.x > xmax)
                xmax = cpos.x;
            if(cpos.y < ymin)
                ymin = cpos.y;
			if(cpos.y > ymax)
				ymax = cpos.y;
            v[i] = cpos;
        }
		
		screen_rec = new Rect (xmin, ymin, xmax-xmin, ymax-ymin);
		world_rec = new Rect (wxmin, wymin, wxmax - wxmin, wymax - wymin);
		
		w = (int)screen_rec.width;
		h = (int)screen_rec.height;
		ww = Mathf.Min (w, h);
		ax = w / ww;
		ay = h / ww;
		
		letter_image.uvRect = new Rect (0, 0, ax, ay);
	}

	/// <summary>
	/// Stores the current segment's polyline length in ref_lg, e.g. (0,0),(0.3,0),(0.3,0.4) gives
	/// 0.3+0.4=0.7, and clears pch and draw_lg.
	/// </summary>
	void updateCPs()
	{
		ref_lg = 0;
		
		for(int i = 0; i < points[s_i].Length-1; i++)
		{
			ref_lg += (points[s_i][i]-points[s_i][i+1]).magnitude;
		}
		pch = 0;
		draw_lg = 0;
	}
	
	/// <summary>
	/// Text format, one value per line: segment count, then for each segment its point count
	/// followed by x and y lines, parsed with invariant culture so the decimal point is a dot.
	/// "1\n2\n0\n0\n1\n0.5" yields one segment (0,0)-&gt;(1,0.5).
	/// </summary>
	public static Vector2[][] readStroke(string s)
	{
		string [] lines = Regex.Split(s, "\n");
		int l = 0;
		int k = int.Parse (lines[l++]);
		Vector2[][] points = new Vector2[k][];
		for(int i=0; i<k; i++)
		{
			int n = int.Parse(lines[l++]);
			points[i] = new Vector2[n];
			for(int j=0; j<n; j++)
			{
				points[i][j] = new Vector2(float.Parse(lines[l++], NumberFormatInfo.InvariantInfo),float.Parse(lines[l++], NumberFormatInfo.InvariantInfo));
			}
		}
		return points;
	}

	void OnLetterCompleted()
	{
		if (win_callback != null)
			win_callback ();
	}
	
	/// <summary>
	/// Stores the pattern and rewinds to segment 0; below difficulty 3 it begins the full example,
	/// otherwise it only parks the guide at the first point.
	/// </summary>
	void SetStroke(Vector2[][] v)
	{
		points = v;
		aps = v [0] [0];
		s_i = 0;
		s_j = 0;
		t = 0;
		if (difficulty < 3)
        {
			play_all_sample = true;
			playing_sample = true;
		}
		else
        {
			setGuidePoint(points[s_i][0]);
		}

		tester.SetStroke(points[s_i]);

		draw_canvas.SetColor (draw_color);
		
	}
	
	/// <summary>
	/// Moves the guide object to a pattern-space point converted to world space.
	/// </summary>
	void setGuidePoint(Vector2 p)
	{
		Vector3 o = cvtw(p, 0);
		guide_point.transform.position = o;
	}

	/// <summary>
	/// Catmull-Rom interpolation between b and c with a and d as neighbours; t is clamped so t=0
	/// gives b and t=1 gives c exactly.
	/// </summary>
	Vector2 cri(Vector2 a, Vector2 b, Vector2 c, Vector2 d, float t)
	{
		if (t < 0)
			t = 0;
		if (t > 1)
			t = 1;
		return (b*2.0f+(-a+c)*t+(2.0f*a-5.0f*b+4.0f*c-d)*t*t+(-a+3.0f*b-3.0f*c+d)*t*t*t) * 0.5f;
	}
	
	/// <summary>
	/// Compares world-space distance to the guide with guide_radius times the smaller screen side,
	/// e.g. 0.1 on a 1080x1920 screen gives 108.
	/// </summary>
	bool inGuide(Vector2 p)
	{
		return (cvtw(p, 0) - guide_point.transform.position).magnitude < guide_radius * Mathf.Min(Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Advances the example by one frame along the current segment and draws the new piece onto
	/// draw_canvas; each segment needs at least two points.
	/// </summary>
	void UpdateStroke()
	{
		if (points == null)
			return;

        var dest_magn = (points[s_i][s_j]-points[s_i][s_j+1]).magnitude;

        if(dest_magn <= 0.000001f)
            dest_magn = 0.001f;

        // t grows by veloc/length per second, e.g. veloc 1 on a piece 0.25 long takes 0.25 s;
        // zero-length pieces use 0.001 to avoid dividing by zero.
        var rr = veloc/dest_magn;
		
		
		t += Time.deltaTime * rr;
		
		// At the ends of a polyline the missing neighbour is replaced by an endpoint of the
		// current piece.
		Vector2 a = points[s_i][s_j];
		if (s_j > 0)
			a = points[s_i][s_j-1];
		Vector2 d = points[s_i][s_j];
		if (s_j < points[s_i].Length-2)
			d = points[s_i][s_j+2];
		Vector2 c = cri(a, points[s_i][s_j], points[s_i][s_j+1], d, t);
		
		
		setGuidePoint(c);
		
		draw_canvas.DrawLineF(aps, c);
		aps = c;
		
		// Any overshoot past t=1 is dropped, and the next piece starts at t=0.
		if (t >= 1) {
			t = 0;
            s_j++;
            if (s_j >= points[s_i].Length - 1)
            {
                // In full playback the next segment starts from its first point, and the playback
                // stops after the last segment.
                if (play_all_sample)
                {
                    s_j = 0;
                    s_i++;
                    if (s_i == points.Length)
                    {
                        playing_sample = false; 
                    }
                    else
                    {
                        setGuidePoint(points[s_i][0]);
                        aps = points[s_i][0];
                        t = 0;
                    }
                }
                else
                {
                    // A single-segment example wipes itself and parks the guide at the start so
                    // the player traces that segment.
                    playing_sample = false;

                    draw_canvas.Clear();
					setGuidePoint (points[s_i][0]);
                }
            }
		}
	}

	public static void Swap<T>(ref T lhs, ref T rhs) {
		T temp = lhs;
		lhs = rhs;
		rhs = temp;
	}

	void restartSegment()
    {
		setGuidePoint (points [s_i] [0]);
	}
	
	/// <summary>
	/// Inverse of cvt: x/ax and y/ay give fractions of the world rect, e.g. with ax=2, p.x=1 lands
	/// at the horizontal middle.
	/// </summary>
	Vector3 cvtw(Vector2 p, float z)
	{
		ComputeRE();
		return new Vector3(p.x *world_rec.width / ax + world_rec.x , p.y*world_rec.height / ay+world_rec.y, z);
	}
	
	/// <summary>
	/// Screen pixels to pattern space: the fraction across the screen rect times ax or ay.
	/// </summary>
	Vector2 cvt(Vector3 p)
	{
		ComputeRE();
		return new Vector2((p.x-screen_rec.x)/screen_rec.width*ax, (p.y-screen_rec.y)/screen_rec.height*ay);
	}
	
	/// <summary>
	/// Shortest distance from p to the current segment's polyline; a one-point segment returns the
	/// 1e6 starting value.
	/// </summary>
	float pointDistance(Vector2 p)
	{
		float md = 1e6f;
		for(int i=0; i<points[s_i].Length-1; i++)
		{
			Vector2 v = points[s_i][i+1]-points[s_i][i];
			float l2 = Vector2.Dot (v, v);
			
			float d = 1e6f;
			if(l2 > 0)
			{
				// Projects p onto the piece and clamps to its ends, e.g. piece (0,0)-(1,0):
				// p=(0.5,0.2) gives 0.2, p=(1.5,0) clamps to (1,0) and gives 0.5.
				float f = Vector2.Dot(p-points[s_i][i], v)/l2;
				if(f < 0)
				{
					f = 0;
				}
				else
                if(f > 1)
				{
					f = 1;
				}
				d = (points[s_i][i]+v*f-p).magnitude;
			}
			else
			{
				d = (points[s_i][i]-p).magnitude;
			}
			
			if(d < md)
				md = d;
		}
		
		return md;
	}
	
	/// <summary>
	/// Begins animating only the current segment, because play_all_sample is left unchanged.
	/// </summary>
	void StartSample()
	{
		UnityEngine.Debug.LogWarning ("<challenge> - StartSample() " );
        setGuidePoint(points[s_i][0]);
        playing_sample = true;
		aps = points [s_i] [0];
		s_j = 0;
		t = 0;
	}

	/// <summary>
	/// Shows one feedback object at a time, hides the guide and starts the step_time pause that
	/// Update waits out before taking input again.
	/// </summary>
	void showObject(GameObject ob)
	{
		if (last_object != null)
			last_object.SetActive (false);
		last_object = ob;
		guide_point.gameObject.SetActive (false);
		ob.SetActive (true);
		acc_time = step_time;
	}
	
	/// <summary>
	/// ref_lg holds the length set by updateCPs; draw_lg is reset there and after a miss.
	/// </summary>
	float ref_lg, draw_lg;

	class ControlPoint
	{
		public bool visited;
	}
}
