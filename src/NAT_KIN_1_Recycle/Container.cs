/*
 * A recycling bin that plays its name clip on click or on request and lights its emission color
 * when selected. Its count is mirrored into a static dictionary keyed by type and shared by all
 * Container instances. A new bin of the same type therefore restores the stored count in Start,
 * and ResetCounts clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NAT_KIN_1_Recycle {
public class Container : MonoBehaviour {
	public int				type;
	public Color			em_color = new Color(0.25f,0.5f,0.25f,0.5f);
	public Transform		arrow_target;
	AudioSource				aso;
	public TextMesh			count_display;
	private static			Dictionary<int, int>	counts =
		new Dictionary<int, int>();
	private int				_count;
	public int				count {
		get { return _count; }
		set { 
			counts[type] = value;
			_count = value; 

			if (count_display != null) {
				count_display.text = ""+_count;
			}
		}
	}
	public static void ResetCounts() {
		counts.Clear ();
	}

	public Shader	sha_r;

	public void SetAudioContainer(string name)
	{
			// The clip comes from the asset bundle manager when one exists, otherwise from the
			// matching Resources path.
			if (ABManager.GetInstance() != null)
					GetComponent<AudioSource>().clip = ABManager.GetInstance().GetAsset<AudioClip>("/" + WelveLorInfo.GetLanguage() + "/Sounds/Wastes/" + name);
			else
					GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("AssetBundle/Challenges/NAT_KIN_1_Recycle/" + WelveLorInfo.GetLanguage() + "/Sounds/Wastes/" + name);
	}

	void Start () {
		if (count_display != null) {
			count_display.GetComponent<Renderer> ().material.shader = sha_r;
		}
        if (counts.ContainsKey (type)) {
			_count = counts [type];
		}
		aso = GetComponent<AudioSource> (); 
		if (count_display != null) {
			count_display.text = ""+_count;
		}
	}
	
	void OnMouseDown() {
		aso.Play ();
	}

	public void PlayContainerName() {
		aso.Play ();
	}

	public void Select() {
		GetComponent<Renderer> ().material.SetColor
				("_EmissionColor", em_color);
	}

	public void Deselect() {
		GetComponent<Renderer> ().material.SetColor
				("_EmissionColor", Color.black);
	}
}
}
