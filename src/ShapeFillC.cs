/*
 * Runs one colour-fill exercise at a time on a drawing canvas. StartPattern builds one button per
 * palette colour, loads the card sprite, the prefilled template and the fill reference, and pushes
 * an EvalState that clears the canvas and builds a tester from that reference. The state turns
 * mouse drags into strokes, flashes the highlight on errors and shows the next button once the
 * evaluation passes min_per. EndPattern pops the state and calls the stored callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class ShapeFillC : DDrawer {
	public delegate void SFCallback();
	public SFPattern[] patterns;
	private SFCallback fcallb;

	private string patterns_path = "Challenges/Patterns/Drawings/";
	private string template_path = "Images/Challenges/Drawings/";
	private string card_path = "AssetBundle/Cards/Letters/";

	public Texture2D fill_base;
	public float min_per = 0.9f;
	public float threshold = 0.1f;
	public float valid_th = 0.1f;
	public RawImage fill_hl;
	public Image card_image;
	public RawImage template;
	public Image check_mark;
	public GameObject colorb;
	public GameObject buttons;
	public GameObject next_button;
	public Color h_color1;
	public Color h_color2;
	public AudioSource errs;

	private FillColorItem[] cbs = new FillColorItem[0];
	private FillColorItem aci;
	public ShapeFillLB sfl;

	private EvalState eval;
	private bool on_error = false;

	#region interface

	public void StartPattern( SFPattern p, SFCallback finish_callback ) {
		SetColors( p.colors );
		// The card sprite comes from the asset bundle manager when one exists, otherwise from
		// Resources. The template and fill base always come from Resources.
		card_image.sprite = ABManager.GetInstance() != null ?
			ABManager.GetInstance().GetAsset<Sprite>( "Cards/Letters/" + p.card ) : Resources.Load<Sprite>( card_path + p.card );
		Debug.Log( "<challenge> - StartPattern() " + card_image.sprite );
		template.texture = (Resources.Load( template_path + p.fill_base + "_prefill" ) as Texture2D);
		fill_base = (Resources.Load( patterns_path + p.fill_base + "_fill" ) as Texture2D);
		fcallb = finish_callback;

		PushState( eval = new EvalState( fill_base ) );

		// Selecting the first button means every pattern needs at least one colour.
		SetColor( cbs[ 0 ] );
	}
	public void SetColor( FillColorItem ci ) {
		drawing_canvas.pen_color = ci.getColor();
		fill_hl.material.SetColor( "_Color", ci.getColor() );
		// Changing colour also rebuilds the valid region, since that region depends on the pen
		// colour.
		genV( ci.getColor() );
		if ( aci != null ) {
			aci.highl( false );
		}
		aci = ci;
		ci.highl( true );
	}
	public void EndPattern() {
		next_button.GetComponent<NextButton>().Hide();
		HiddeImage( check_mark );
		if ( eval != null ) {
			PopState();
			eval = null;
		}
		if ( fcallb != null ) {
			fcallb();
		}
	}


	private void genV(Color col) {
		bool[] vc = new bool[drawing_canvas.vali_color.Length];
		for ( int _ = 0; _ < vc.Length; _++ ) {
			// A pixel seeds the region when its reference colour lies within threshold of the pen
			// colour.
			vc[_] = DCanvas.dis32( drawing_canvas.vali_color[_], col ) <= threshold;
		}
		// The seed mask is then grown nvic times by a 3×3 neighbourhood OR on the w × h grid. For
		// example, valid_th 0.1 and w 256 give 25 passes, which widen it by up to 25 pixels.
		int nvic = (int)( valid_th * w );
		bool[] vcn = new bool[drawing_canvas.vali_color.Length];
		for ( int i = 0; i < nvic; i++ ) {
			for ( int x = 1; x < w - 1; x++ ) {
				for ( int y = 1; y < h - 1; y++ ) {
					vcn[x + y * w] =
					vc[x - 1 + ( y - 1 ) * w ] ||
					vc[x + ( y - 1 ) * w ] ||
					vc[x + 1 + ( y - 1 ) * w ] ||
					vc[x - 1 + y * w ] ||
					vc[x + y * w ] ||
					vc[x + 1 + y * w ] ||
					vc[x - 1 + ( y + 1 ) * w ] ||
					vc[x + ( y + 1 ) * w ] ||
					vc[x + 1 + ( y + 1 ) * w ];
				}
			}
			bool[] a = vc;
			vc = vcn;
			vcn = a;
		}
		drawing_canvas.vali_region = vc;
	}
	public void ErrorC() {
		// on_error keeps a new flash and sound from starting while one is already running.
		if ( on_error ) return;
		errs.Play();
		StartCoroutine( "ErrorCR" );
	}
	public IEnumerator ErrorCR() {
		on_error = true;
		bool wh = false;
		// Four 0.2 s steps alternate h_color2 and h_color1, then the highlight is cleared to
		// transparent, about 0.8 s in all.
		for ( int i = 0; i < 4; i++ ) {
			if ( wh ) fill_hl.material.SetColor( "_HL", h_color1 );
			else fill_hl.material.SetColor( "_HL", h_color2 );
			wh = !wh;
			yield return new WaitForSeconds( 0.2f );
		}
		fill_hl.material.SetColor( "_HL", new Color( 0, 0, 0, 0 ) );
		on_error = false;
	}
	private void showNextB() {
		next_button.GetComponent<NextButton>().Show();
		ShowImage( check_mark );
	}
	#endregion


	#region methods
	/// <summary>
	/// Maps 0–255 channels to Unity's 0–1 range, e.g. 128 becomes about 0.502.
	/// </summary>
	private static Color c8( byte r, byte g, byte b, byte a = 255 ) {   //Retorna uma cor no padrão RGBA
		return new Color( r / 255f, g / 255f, b / 255f, a / 255f );
	}
	#endregion

	public override void Init() {
		base.Init();
		next_button.GetComponent<NextButton>().par = this;
		sfl.dStart();
	}

	private void SetColors( Color[] col ) {
		for ( int _ = 0; _ < cbs.Length; _++ ) {
			Destroy( cbs[_].gameObject );
		}
		cbs = new FillColorItem[col.Length];
		for ( int i = 0; i < col.Length; i++ ) {
			Color c = col[i];
			GameObject cgo = Instantiate( colorb );
			FillColorItem ci = cgo.GetComponent<FillColorItem>();
			ci.cha = this;
			ci.SetColor( c );
			cbs[i] = ci;
			cgo.transform.SetParent( buttons.transform );
		}
	}


	private class EvalState : DState {
		int s_i;
		Texture2D bas;
		public EvalState( Texture2D tex ) {
			s_i = 0;
			bas = tex;
		}
		void updateI() {

		}
		public override void Start() {
			ShapeFillC cha = (ShapeFillC)parent;
			cha.clearDrawing();
			cha.clearBase();
			cha.drawing_canvas.createTester( bas );
			cha.drawing_canvas.vali_th = cha.threshold;
		}
		void end() {
			((ShapeFillC)parent).PopState();
		}



		bool drag = false;
		Vector2 ap;
		bool err_s = false;
		Vector2 lastdp = new Vector2();
		void beginST( Vector2 np ) {
			ShapeFillC cha = (ShapeFillC)parent;
		}
		public override void Update() {
			ShapeFillC cha = (ShapeFillC)parent;
			Vector2 mp = cha.cvt( Input.mousePosition );
			// While dragging, each frame draws from the previous frame's point ap to the current
			// one, so strokes stay continuous.
			if ( drag ) {
				cha.drawing_canvas.DrawLineF( ap, mp );
				if ( cha.drawing_canvas.err ) {
					cha.drawing_canvas.err = false;
					// err_s limits feedback to one ErrorC per run of failing segments; a clean
					// segment or a release re-arms it.
					if ( !err_s ) {
						err_s = true;
						cha.ErrorC();
					}
				} else {
					err_s = false;
				}
				if ( Input.GetMouseButtonUp( 0 ) ) {
					drag = false;
					err_s = false;
					// The fill is judged only on release, e.g. min_per 0.9 needs more than 90%.
					if ( cha.drawing_canvas.getEval() > cha.min_per ) {
						cha.showNextB();
					}
					Debug.Log( "clif: " + ( cha.drawing_canvas.getEval() * 100 ) + "%" );
				}
			} else {
				// A stroke only starts on a press inside the 0–1 canvas range.
				if ( Input.GetMouseButtonDown( 0 ) && mp.x >= 0 && mp.x <= 1 && mp.y >= 0 && mp.y <= 1 ) {
					drag = true;
					cha.drawing_canvas.DrawLineF( mp, mp );
				}
			}
			ap = mp;
			cha.UpdateDrawingTexture();
		}
	}
}
