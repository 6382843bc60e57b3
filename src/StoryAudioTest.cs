/*
 * Lets a tester step through every recorded clip of one story in one language. LoadStory parses
 * the story's script from Resources into a flat list of KItems, and LoadItem plays the clip at
 * audioIndex. Mark adds that item to a per-story report kept as text in the marking field, which
 * ReportCopy puts on the clipboard. Changing either dropdown reloads the story and starts again at
 * the first item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryAudioTest : MonoBehaviour
{
	string[] stories =
	{
		"K_INTER_My_Pink_Skateboard",
		"K_INTRA_A_Day_Of_Bad_Mood",
		"K_MUS_First_Instrument",
		"K_NAT_Extinction_Dinosaurs",
		"K_VIS_Trembling_Girl",
		"PK_KIN_First_Olympics",
		"PK_LIN_First_Day_School",
		"PK_MAT_Numbers_Cookies",
	};

	Dictionary<string, List<KItem>> report = new Dictionary<string, List<KItem>>();

	public Dropdown storyDropdown;
	public Dropdown langDropdown;
	public AudioSource audioSource;

	public Text infoText;
	public Text buttonText;

	public Button nextButton;
	public Button prevButton;
	public Button playButton;

	int audioIndex;

	List<KItem> items = new List<KItem>();

	public InputField marking;

	public void ClearReport()
	{
		report.Clear();
		UpdateReportText();
	}

	public void ReportCopy()
	{
		var textEditor = new TextEditor() { text = marking.text };
		textEditor.SelectAll();
		textEditor.Copy();
	}

	void UpdateReportText()
	{
		string str = "";

		foreach (var kv in report)
		{
			// Each story name is on its own line, followed by one line of audioId, tab and text
			// for each marked item.
			str += kv.Key + "\n";
			foreach(KItem k in kv.Value)
			{
				str += k.audioId + "\t" + k.text + "\n";
			}
		}

		marking.text = str;
	}

	/// <summary>
	/// One playable line: the clip id and the words it voices; hasProblem shows it in red with
	/// "(not used)".
	/// </summary>
	class KItem
	{
		public string audioId;
		public string text;
		public bool hasProblem;
		public KItem(string audioId, string text, bool hasProblem = false)
		{
			this.audioId = audioId;
			this.text = text;
			this.hasProblem = hasProblem;
		}
	}

	void Start()
	{
		storyDropdown.options.Clear();

		foreach (string s in stories)
		{
			storyDropdown.options.Add(new Dropdown.OptionData(s));
		}

		storyDropdown.onValueChanged.AddListener((a) => { LoadStory(); });
		langDropdown.onValueChanged.AddListener((a) => { LoadStory(); });
		nextButton.onClick.AddListener(() => { ++audioIndex; LoadItem(); });
		prevButton.onClick.AddListener(() => { --audioIndex; LoadItem(); });
		playButton.onClick.AddListener(() => { audioSource.Play(); });

		// LoadStory is called directly so the first story is loaded when the tool opens.
		storyDropdown.value = 0;
		LoadStory();
	}

	public void Mark()
	{
		var item = items[audioIndex];
		// The list for a story is created on its first mark; marking the same item again adds it
		// again.
		if(!report.ContainsKey(stories[storyDropdown.value]))
		{
			report.Add(stories[storyDropdown.value], new List<KItem>());
		}
		report[stories[storyDropdown.value]].Add(item);
		UpdateReportText();
	}

	void LoadItem()
	{
		var item = items[audioIndex];
		infoText.color = item.hasProblem ? Color.red : Color.black;
		infoText.text = (audioIndex + 1) + "/" + items.Count + " " + item.audioId + (item.hasProblem ? "(not used)" : "");

		// Story 0 with audioId w1 gives AssetBundle/Stories/K_INTER_My_Pink_Skateboard/, then the
		// language option text, then /Sounds/w1.
		string path = "AssetBundle/Stories/" + stories[storyDropdown.value] + "/" + langDropdown.options[langDropdown.value].text + "/Sounds/" + item.audioId;
		audioSource.clip = Resources.Load<AudioClip>(path);
		audioSource.Play();

		buttonText.text = item.text;
		buttonText.color = item.hasProblem ? Color.red : Color.black;

		// With 5 items, index 4 turns next off and index 0 turns previous off.
		nextButton.enabled = audioIndex < items.Count - 1;
		prevButton.enabled = audioIndex > 0;

		audioSource.Play();
	}

	void LoadStory()
	{
		// Reset first because the new list may be shorter than the old one.
		audioIndex = 0;

		var storyScript = NotSoSimpleJSON.Parse<Story.Script>((Resources.Load("AssetBundle/Stories/" + stories[storyDropdown.value] + "/Script/script_" + langDropdown.options[langDropdown.value].text) as TextAsset).text);

		items.Clear();

		string pagesString = "";
		foreach (Story.Chapter c in storyScript.chapters)
		{
			foreach (Story.Page p in c.pages)
			{
				pagesString += p.text.ToLower() + "\n\n";
			}
		}

		foreach(Story.Word w in storyScript.keywords)
		{
			// A keyword is flagged when its lowercased word is not a substring of the lowercased
			// page text, so "skate" counts as used in "skateboard".
			items.Add(new KItem(w.id, w.word, !pagesString.Contains(w.word.ToLower())));
		}

		foreach (Story.Chapter c in storyScript.chapters)
		{
			foreach (Story.Question2 q in c.questions)
			{
				// Simple and multi questions share the TextQuestion shape and add the question,
				// then its options. Ordering questions add only their options, and other types add
				// nothing.
				if (q.type == "simple")
				{
					var simple = (Story.TextQuestion)q.data;
					items.Add(new KItem(simple.audioId, simple.text));
					foreach (Story.TextQuestion.Option o in simple.options)
					{
						items.Add(new KItem(o.audioId, o.text));
					}
				}
				else if (q.type == "multi")
				{
					var multi = ((Story.TextQuestion)q.data);
					items.Add(new KItem(multi.audioId, multi.text));

					foreach (Story.TextQuestion.Option o in multi.options)
					{
						items.Add(new KItem(o.audioId, o.text));
					}
				}
				else if (q.type == "ordering")
				{
					var ordering = ((Story.OrderingQuestion)q.data);
					foreach (Story.OrderingQuestion.Option o in ordering.options)
					{
						items.Add(new KItem(o.audioId, o.text));
					}
				}
			}
		}

		foreach (Story.Chapter c in storyScript.chapters)
		{
			foreach (Story.Page p in c.pages)
			{
				items.Add(new KItem(p.id, p.text));
			}
		}

		LoadItem();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
