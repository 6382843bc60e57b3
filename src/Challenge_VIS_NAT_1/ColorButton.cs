/*
 * Drives one palette button. When enabled, a press tells the owning ColorPalette whether it was
 * right or wrong and plays the button's clip after the palette's color_sound_delay. A right press
 * shows the check mark and a wrong one starts a shake. FixedUpdate pulls the button toward
 * target_pos with a damped spring. While it shakes, the target jumps every shake_wave_preiod
 * seconds to a random offset around init_pos, and the stiffer shake_strength replaces
 * spring_strength.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Challenge_VIS_NAT_1 {
public class ColorButton : MonoBehaviour {
	public float		shake_time = 1.0f;
	public float		shake_amount = 10.0f;
	public float		shake_velocity = 1.0f;
	public float		shake_wave_preiod = 0.2f;
	public float		spring_strength = 0.05f;
	public float		shake_strength = 0.5f;
	private float		damping = 0.15f;
	private Vector3		V = new Vector3(0.0f, 0.0f, 0.0f);
	public ColorPalette	parent;
	public GameObject	check_mark;
	public Image		image;
	public bool			correct;
	public bool			enabledB = true;
	private float		shake;
	private float		period;
	private Vector3		init_pos;
	private Vector3		target_pos;

	public void MoveTo(Vector3 tg) {
		init_pos = target_pos = tg;
	}

	public void SetColor(Color c) {
		image.color = c;
	}

	public void SetAudio(AudioClip a) {
		GetComponent<AudioSource> ().clip = a;
	}

	public void OnClick() {
		if (!enabledB) {
			return;
		}
		if (correct) {
			parent.OnCorrectColorPressed ();
			check_mark.SetActive (true);
		} else {
			shake = shake_time;
			parent.OnIncorrectColorPressed ();
		}
		GetComponent<AudioSource> ().PlayDelayed (parent.color_sound_delay);
	}

	void Start () {
		init_pos = target_pos = transform.position;
	}

	void FixedUpdate () {
		float	ss = spring_strength;

		if (shake > 0) { // shake!!!!
			ss = shake_strength;
			shake -= Time.fixedDeltaTime;
			if (shake <= 0.0f) { // end of shaking
				target_pos = init_pos;
			} else { // shaking
				period -= Time.fixedDeltaTime;
				if (period < 0.0f) {
					target_pos = init_pos + new Vector3 (
						Random.Range (-1.0f, 1.0f),
						Random.Range (-1.0f, 1.0f),
						Random.Range (-1.0f, 1.0f)) * shake_amount;
					period = shake_wave_preiod;
				}
			}
		}

		V *= (1.0f - damping);
		Vector3		m_p = transform.position + V*Time.fixedDeltaTime;

		// Each step closes a fraction ss of the gap: with ss 0.05, a 100-unit gap shrinks by 5
		// units. V is then rebuilt from the move actually made.
		m_p += (target_pos - m_p) * ss;

		V = (m_p - transform.position) / Time.fixedDeltaTime;
		transform.position = m_p;
	}
}
}
