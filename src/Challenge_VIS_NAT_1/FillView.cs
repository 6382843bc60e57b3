/*
 * Runs a fill-the-pattern drawing task on top of DDrawer. StartPattern shows the texture, sets the
 * pen color and pushes an EvalState. Each frame that state reads the mouse, draws strokes on
 * drawing_canvas and reports coverage through the progress callback. It flashes the error
 * highlight when the canvas flags err, and once coverage reaches min_per it pops itself and calls
 * the finish callback. Pause and Continue toggle that same EvalState, and the start callback from
 * init fires after DDrawer's Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Challenge_VIS_NAT_1 {
	
public class FillView : DDrawer {
	public GameObject	good_object;
	public RawImage		fill_hl;

	public AudioSource	colorUnselectedAudio;
	public AudioSource	invalidRegionAudio;
    public AudioSource	paintWhitColor;

	public float		min_per;
	public Color		h_color1;
	public Color		h_color2;
	bool				on_error = false;

	DDrawer.VoidCallback	fcallb; // finish callback
	DDrawer.FloatCallback	pcallb; // progress callback

	public AudioSource	errs;
	public AudioSource	nois;
	public float		invalidRegionAudio_delay = 0.3f;

	public void OnPattenComplete() {
		nois.volume = 0.0f;
		FillDrawingTexture ();
		ReportProgress (1.0f);
		if (fcallb != null) {
			fcallb();
		}
    }

	public void ErrorC() {
		// on_error keeps a second ErrorCR from starting while a flash is still running.
		if (on_error) {
			return;
		}
		errs.Play ();

		if(!invalidRegionAudio.isPlaying) {
			invalidRegionAudio.PlayDelayed(invalidRegionAudio_delay);
		}

		StartCoroutine ("ErrorCR");
	}

	public IEnumerator ErrorCR() {
		on_error = true;
		bool		c = false;
		// Four 0.2 s steps, h_color2 first and then alternating, about 0.8 s in all; afterwards
		// the highlight is set fully transparent.
		for (int i = 0; i < 4; ++i) {
			if (c) { 
				fill_hl.material.SetColor
				("_Color", h_color1);
			} else {
				fill_hl.material.SetColor
				("_Color", h_color2);
			}
			c = !c;
			yield return new WaitForSeconds (0.2f);
		}
		fill_hl.material.SetColor
				("_Color", new Color(0,0,0,0));
		on_error = false;
	}

	public void ReportProgress(float p) {
		if (pcallb != null) {
			pcallb (p);
		}
	}

	public void OnRegionTouched() {
		if (eval != null && eval.paused) {
			colorUnselectedAudio.Play ();
		}
    }
	
	public float GetProgress() {
		if (hasStarted()) {
			return drawing_canvas.getEval ();
		} else {
			return 0.0f;
		}
	}

	EvalState		eval;

	public void Pause() {
		if (eval != null) {
			eval.paused = true;
		}
	}

	public void Continue() {
		if (eval != null) {
			eval.paused = false;
		}
	}

	VoidCallback	start_callb;

	public void init(VoidCallback sc) {
		start_callb = sc;
	}

	public override void Init() {
		base.Init ();
		if (start_callb != null) {
			start_callb ();
		}
	}

    public void StartPattern(Texture2D tex, Color col,
			VoidCallback finish_callback,
			DDrawer.FloatCallback progress_callback) {
		fill_hl.texture = tex;

		pcallb = progress_callback;
		fcallb = finish_callback;

		// eval is kept so Pause, Continue and OnRegionTouched can reach the running state.
		PushState (eval = new EvalState (tex));
		drawing_canvas.pen_color = col;
    }
	public void Stop() {
		ClearState ();
    }

	private class EvalState : DState {
        private int s_i;
		private Texture2D bas;
		public bool paused;

		public EvalState(Texture2D tex) {
			s_i=0;
			bas = tex;
        }
		void updateI() {
		}
		public override void Start() {
			FillView		pat_eval = (FillView)parent;
			pat_eval.clearDrawing(); 
			pat_eval.clearBase();
			pat_eval.drawing_canvas.createTester(bas);
		}
        private void end() {
			parent.PopState();
        }

		private bool		drag = false;
		Vector2				ap;
		Vector2				lastdp;
		float				acv = 0.0f; // amount of movement

		private void beginST(Vector2 np) {
			FillView pat_eval = (FillView)parent;
        }

        public override void Update() {
			FillView pat_eval = (FillView) parent;
            Vector2 dp = pat_eval.cvt(Input.mousePosition);

			// Clearing drag means a stroke never resumes after a pause without a new press.
			if (paused) {
				drag = false;
				return;
			}

			if (drag) {
				pat_eval.drawing_canvas.DrawLineF (ap, dp);
				
				pat_eval.ReportProgress (pat_eval.drawing_canvas.getEval ());
                if(pat_eval.drawing_canvas.err) { // ERROR
					pat_eval.drawing_canvas.err = false;
					pat_eval.ErrorC ();
                }
                // PopState runs before OnPattenComplete, which fills the drawing and reports 1.0.
                if(pat_eval.drawing_canvas.getEval () >= pat_eval.min_per) {
					// ACTION WHEN FINISHED THE PATTERN!
                    
					pat_eval.PopState ();
					pat_eval.OnPattenComplete ();
					pat_eval.nois.volume = 0.0f;
					return;
                }

                if (Input.GetMouseButtonUp(0)) {
					drag = false;
				}

				// acv moves halfway toward this frame's movement: acv 0 and a move of 0.1 give acv
				// 0.05 and a volume of 0.2, capped at 1.
				float		curM = (ap - dp).magnitude;
				
				// sound vol: filter
				acv = Mathf.Lerp(acv, curM, 0.5f);

				pat_eval.nois.volume = Mathf.Min (1.0f, acv * 4.0f);
			} else {
				if (Input.GetMouseButtonDown (0)) {
					// A stroke starts only when the press maps inside the 0..1 square of the
					// canvas.
					if (dp.x >= 0.0f && dp.x <= 1.0f &&
					    dp.y >= 0.0f && dp.y <= 1.0f) {
						pat_eval.drawing_canvas.DrawLineF (dp,dp);
						if(pat_eval.drawing_canvas.err) { // ERROR
							pat_eval.drawing_canvas.err = false;
							pat_eval.ErrorC ();
						}
						drag = true;
					}
				} else {
					pat_eval.nois.volume = 0.0f;
				}
			}
			// ap is updated every frame so the next segment starts where the pointer last was.
			ap = dp;

			pat_eval.UpdateDrawingTexture();
        }
    }
}
}
