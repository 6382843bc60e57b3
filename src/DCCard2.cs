/*
 * A quiz answer card that needs two taps: the first plays its narration and arms it, and the
 * second, once sounds[0] has stopped, marks it and reports a correct or wrong answer to the
 * challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCCard2 : MonoBehaviour
{
	public string id;
	public GameObject checkmark;
	public GameObject wrongmark;
	public Image icon;
	public Text tx;
	public bool correct;
	public bool touched;

	private Button m_button;

	[HideInInspector] public string AC;

	void Awake()
	{
		RestoreMarks();

		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(() => {
			OnClick();
		});
	}

	public void Set(string i, string t, Sprite s, bool c = false, string ac = "")
	{
		this.id = i;
		this.icon.sprite = s;
		this.tx.text = t;
		this.correct = c;
		this.AC = ac;
	}

	void FixedUpdate()
	{
		// Polled each physics step, so the button follows blockInteraction with up to one
		// fixed-step delay.
		m_button.interactable = !Challenge_INTER_NAT_Home_Shower_1.instance.blockInteraction;
	}

	void OnClick()
	{
		if (Challenge_INTER_NAT_Home_Shower_1.instance.blockInteraction)
			return;

		// A card already marked correct ignores further taps.
		if (this.checkmark.activeInHierarchy)
		{
			return;
		}

		if (this.touched)
		{
			// The second tap is ignored while narration or feedback is still playing on sounds[0].
			if (!Challenge_INTER_NAT_Home_Shower_1.instance.sounds[0].isPlaying)
			{
				if (this.correct)
				{
					this.checkmark.SetActive(true);
					Challenge_INTER_NAT_Home_Shower_1.instance.currentAC = this.AC;
					Challenge_INTER_NAT_Home_Shower_1.instance.OnTouchCorrectCard(this.id);
				}
				else
				{
					this.wrongmark.SetActive(true);
					Challenge_INTER_NAT_Home_Shower_1.instance.currentAC = this.AC;
					Challenge_INTER_NAT_Home_Shower_1.instance.OnTouchIncorrectCard();
					// The wrong mark clears after 1 s. touched stays true, so the next tap is
					// judged directly.
					this.Invoke("RestoreMarks", 1);
				}
			}
		}
		else
		{
			Challenge_INTER_NAT_Home_Shower_1.instance.PlayVoice(this.id);
			this.touched = true;
		}
	}

	void RestoreMarks()
	{
		this.checkmark.SetActive(false);
		this.wrongmark.SetActive(false);
	}
}
