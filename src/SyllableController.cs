/*
 * Splits words into syllables and drives the syllable, letter and word read-along animations of an
 * activity. SylWord is built from a text id. Its constructor pulls the word and a hyphenated
 * syllable string from DataController, cuts the word into syllables, and can copy 3D placement and
 * audio from ExperienceData. SyllableController takes SylWords or plain strings and runs
 * coroutines that rewrite a UI Text with rich-text color tags one unit at a time. Each step plays
 * a matching clip looked up in a VFS and waits for its length. The three text animations share the
 * animationInProgress flag, so a new one is ignored while another is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


	/// <summary>
	/// Serializable data for one word: its lowercased text, the syllable pieces cut from it, and
	/// optional placement, animation ids and audio name.
	/// </summary>
	[System.Serializable]
	public class SylWord
	{
		public string word;
		public string substring;
		public List<string> syllables = new List<string>();
		public string id;
		public string idNormalized;
		public int level;
		public int quantitySylables;
		public bool picked;


		public Vector3 position = Vector3.zero;
		public Vector3 rotation = Vector3.zero;
		public Vector3 scale = Vector3.one;
		public int[] animationId = new int[1];
		public string audio = "";
		
		/// <summary>
		/// Returns 0 when animationId is null or empty, otherwise one entry of it picked at random.
		/// </summary>
		public int GetRandomAnimationId() {

			if(animationId==null) {
				return 0;
			}
			if(animationId.Length==0) {
				return 0;
			}
				
			return animationId[Random.Range(0,animationId.Length-1)];

		}

		/// <summary>
		/// Reads text through DataController.instance, so that instance must exist before any
		/// SylWord is made.
		/// </summary>
		public SylWord(int levelNum, string i18id, bool use3dExperience = true, int quanSyl = 0)
		{
			
			this.id = i18id;
			// idNormalized drops the "_cl" and "_pelota" markers, so variants of a word share one
			// id. id keeps the full key, which is the one used for ExperienceData.
			this.idNormalized = i18id.Replace("_cl", "").Replace("_pelota", "");
			level = levelNum;
			word = DataController.instance.GetTextNameCharacter(i18id);
			word = word.ToLower();
			substring = DataController.instance.GetTextSyllables(i18id);
			quantitySylables = quanSyl;

			// With use3dExperience set, the transform values, audio name and animation ids come
			// from ExperienceData for the full id and replace the defaults.
			if(use3dExperience) {
				var ed = ExperienceData.GetData(this.id);
				this.position = ed.position;
				this.rotation = ed.rotation;
				this.scale = ed.scale;
				this.audio = ed.audio;
				this.animationId = ed.animationId;
			}

			try
			{
				// A hyphenated syllable string without rich-text tags is used only for the lengths
				// of its pieces. The characters are cut from word itself, so the syllables keep
				// the lowercased spelling.
				if (substring != "" && !substring.Contains("<")) // 1 > Gramatica / Ortografia / Correcto Silabico - Extraer por acentuacion
				{
					string[] splittedSubstring = substring.Split('-');

					// this is for silabification, not for accesuation

					int currentPos = 0;
					foreach (string s in splittedSubstring)
					{
						try
						{
							char[] cs = s.ToCharArray();
							// Example: word "casa" with substring "Ca-sa" gives lengths 2 and 2,
							// so the syllables become "ca" and "sa". If a piece runs past the end
							// of word, Substring throws and the error is logged. That piece is
							// left out and currentPos does not advance.
							syllables.Add(word.Substring(currentPos, cs.Length));
							currentPos += cs.Length;

						}
						catch (System.ArgumentOutOfRangeException e)
						{
							Debug.Log(word + ": " + e.Message);
						}
					}

				}
				else
				{
					// An empty or tagged syllable string leaves the whole word as its only
					// syllable.
					syllables.Add(word);
				}

			}
			catch (UnityException e)
			{
				Debug.Log(word + ": " + e.Message);
			}

		}

		/// <summary>
		/// GetFirstSyllable and GetLastSyllable return null instead of throwing when no syllables
		/// were produced.
		/// </summary>
		public string GetFirstSyllable()
		{
			if (syllables.Count > 0)
			{
				return syllables[0];
			}
			else
			{
				return null;
			}
		}

		public string GetLastSyllable()
		{
			if (syllables.Count > 0)
			{
				return syllables[syllables.Count - 1];
			}
			else
			{
				return null;
			}
		}

		public int GetSyllablesCount()
		{
			return syllables.Count;
		}

		/// <summary>
		/// Returns a new array and never reorders syllables itself. For two and three syllables the
		/// result never matches the word's own order.
		/// </summary>
		public string[] GetSyllablesShuffled()
		{
			var shu = new List<string>(this.syllables);
			string[] shuWord = new string[0];

			if (shu.Count == 2)
			{
				shuWord = new string[] { shu[1], shu[0] };
				return shuWord;
			}

			if (shu.Count == 3)
			{
				// Random.Range(0, 100) with ints yields 0 to 99. Values 0-29 keep the default
				// order 2-1-3, 30-59 give 3-2-1, and 60-99 give 1-3-2, so the outcomes come up
				// about 30%, 30% and 40% of the time.
				float[] s3s = new float[] { Random.Range(0, 100) };

				int currentIndex = 0;

				shuWord = new string[] { shu[1], shu[0], shu[2] };

				if (s3s[currentIndex] >= 30f && s3s[currentIndex] < 60f)
				{
					shuWord = new string[] { shu[2], shu[1], shu[0] };
				}
				else if (s3s[currentIndex] >= 60f)
				{
					shuWord = new string[] { shu[0], shu[2], shu[1] };
				}

				return shuWord;
			}

			// Four or more: shuffles a copy, so the word keeps its own order (its first syllable).
			MathUtils.Shuffle(shu);
			// maxWhile caps the loop at 101 passes, so it always ends. With a single syllable no
			// pass finds a difference, and the cap is what ends it.
			int maxWhile = 100;
			bool foundGoodWord = false;
			while (!foundGoodWord)
			{
				int iii = 0;
				foreach (string s in shu)
				{
					if (s != syllables[iii])
					{
						foundGoodWord = true;
						break;
						
					}
				}
				MathUtils.Shuffle(shu);
				maxWhile--;

				if (maxWhile < 0)
				{
					break;
				}
			}


			return shu.ToArray();
		}


		/// <summary>
		/// Returns the first two-vowel sequence found, or null if there is none. It searches
		/// syllable by syllable first and then the whole word.
		/// </summary>
		public string GetDiptong()
		{
			char[] diptongos = new char[] { 
				'a','e','i','o','u', 
				'A','E','I','O','U',
				'Á','É','Í','Ó','Ú',

				'á','é','í','ó','ú' };
			List<string> diptongList = new List<string>();

			// Builds all ordered pairs of the 20 vowel characters, 400 in all, accented and
			// uppercase forms included. Their list order decides which pair wins when a syllable
			// holds several.
			for (int i = 0; i < diptongos.Length; i++)
			{
				for (int j = 0; j < diptongos.Length; j++)
				{
					diptongList.Add(diptongos[i].ToString() + diptongos[j].ToString());
				}
			}

			foreach (string s in this.syllables)
			{
				foreach (string diptong in diptongList)
				{
					if (s.Contains(diptong))
					{
						return diptong;
					}
				}
			}

			// The whole-word pass catches pairs split across syllables. For example, syllables
			// "le" and "on" match nothing on their own, but the word "leon" yields "eo".
			foreach (string diptong in diptongList)
			{
				if (this.word.Contains(diptong))
				{
					return diptong;
				}
			}

			return null;
		}

		/// <summary>
		/// Wraps every occurrence of replace in target with a rich-text color tag using hex.
		/// </summary>
		public string Highlight(string target, string replace, string hex = "#FF0000")
		{
			return target.Replace(replace, "<color=\"" + hex + "\">" + replace + "</color>");
		}


	}


	/// <summary>
	/// Base for syllable activities: shuffling helpers, distractor syllables, color cycling, and
	/// coroutine-driven read-along animations with audio.
	/// </summary>
	public class SyllableController : Experience
	{
		private bool animationInProgress = false;


		private Color[] activityColors = {
		new Color32(22,204,144,255),
		new Color32(78,153,255,255),
		new Color32(242,201,76,255),
		new Color32(255,114,114,255),
		new Color32(114,114,255,255)
	};

		private int lastColorIndex = -1;

		// para words
		public SylWord[] ShuffleArray(SylWord[] words)
		{
			// Fisher–Yates shuffle in place. Random.Range with int bounds excludes the maximum, so
			// r runs from i to Length-1. The passed array itself is reordered and then returned.
			for (int i = 0; i < words.Length; i++)
			{
				SylWord tmp = words[i];
				int r = Random.Range(i, words.Length);
				words[i] = words[r];
				words[r] = tmp;
			}

			return words;
		}

		// para silabas
		public int[] ShuffleArray(int[] numbers)
		{
			// Same in-place shuffle, applied to syllable indices.
			for (int i = 0; i < numbers.Length; i++)
			{
				int tmp = numbers[i];
				int r = Random.Range(i, numbers.Length);
				numbers[i] = numbers[r];
				numbers[r] = tmp;
			}

			return numbers;
		}

		public T[] Shuffle<T>(T[] arr)
		{
			// Same in-place shuffle for any element type.
			for (int i = 0; i < arr.Length; i++)
			{
				T tmp = arr[i];
				int r = Random.Range(i, arr.Length);
				arr[i] = arr[r];
				arr[r] = tmp;
			}

			return arr;
		}

		/// <summary>
		/// Builds amount consonant-plus-vowel syllables such as "ma" or "ñu". Any draw that matches
		/// an exclude entry, ignoring case, is redrawn. Results may repeat one another, and an
		/// amount of 0 or less returns an empty array.
		/// </summary>
		public string[] GetRandomSyllables(int amount = 1, string[] exclude = null)
		{

			string[] v = { "a", "e", "i", "o", "u" };

			string[] c =
				{ "b", "c", "d", "f", "g", "j", "k", "l", "m", "n", "ñ", "p", "r", "s", "t", "v","y" };

			List<string> syllables = new List<string>();
			int i = 0;
			while (i < amount)
			{
				bool exd = false;
				string rndSyl = c[Random.Range(0, c.Length)] + v[Random.Range(0, v.Length)];

				if (exclude != null)
				{
					foreach (string e in exclude)
					{
						if (e.ToLower() == rndSyl.ToLower())
						{
							exd = true;
						}
					}
				}
				if (!exd)
				{
					syllables.Add(rndSyl);
					i++;
				}
			}

			return syllables.ToArray();
		}

		/// <summary>
		/// Steps through activityColors in order and wraps to the start. The first call seeds the
		/// index with Random.Range(0, 4), which gives 0 to 3, then increments it, so the first
		/// color returned is entry 1 to 4. Later calls continue, for example 4, then 0, then 1.
		/// </summary>
		public Color GetSecuencialColor()
		{
			if (lastColorIndex == -1)
			{
				lastColorIndex = Random.Range(0, activityColors.Length - 1);
			}

			lastColorIndex = lastColorIndex < activityColors.Length - 1 ? lastColorIndex + 1 : 0;
			return activityColors[lastColorIndex];
		}


		/// <summary>
		/// Animates every letter whose group equals sylGroup and plays one clip per consecutive run
		/// of such letters. shouldPlaySyllable is set once a clip plays and is cleared by any
		/// non-matching letter.
		/// </summary>
		public void AnimateSyl(SylWord currentWord, List<Count_Syllables_Letter> currentSylInGame, VFS soundsVfs, string sylGroup)
		{
			if (aEnv == null)
			{
				aEnv = GetComponent<AudioSource>();
			}

			bool shouldPlaySyllable = false;
			foreach (Count_Syllables_Letter csl in currentSylInGame)
			{
				if (csl.GetSylGroup() == sylGroup)
				{
					csl.AnimateOnTouch();
					if (soundsVfs != null)
					{
						if (!shouldPlaySyllable)
						{
							// Clip lookup falls back in order. It tries the teacher syllable clip,
							// flagged with whether this group is the word's first syllable, then
							// the VFS clip named by the group, then that name without accents.
							AudioClip ac = GetAudioClipTeacherSyllable(soundsVfs, sylGroup, (currentWord.GetFirstSyllable() == csl.GetSylGroup()), null);
                            if (ac == null)
                            {
								ac =soundsVfs.Get<AudioClip> (csl.GetSylGroup (), true);
														
							}

							if (ac == null)
							{
								ac = soundsVfs.Get<AudioClip>(RemoveAccents(csl.GetSylGroup()), true);
							}



							if (ac)
							{

								aEnv.PlayOneShot(ac);
								shouldPlaySyllable = true;
							}
						}
					}
				}
				else
				{
					shouldPlaySyllable = false;
				}
			}
		}



		/// <summary>
		/// Packs the arguments into one list because a coroutine started by name takes a single
		/// argument. The indices (0 callback, 1 start delay, 2 letters, 3 VFS, 4 end delay) must
		/// match those read in AnimateSylAllCR.
		/// </summary>
		public void AnimateSylAll(GameObject callback, List<Count_Syllables_Letter> currentSylInGame, VFS soundsVfs, float startDelay = 0.0f, float endDelay = 0.0f)
		{
			List<object> param = new List<object>();
			param.Add(callback);
			param.Add(startDelay);
			param.Add(currentSylInGame);
			param.Add(soundsVfs);
			param.Add(endDelay);

			// Stopping by the same string name ends any previous run, because Unity's
			// StopCoroutine(string) reaches only coroutines that were started by name.
			StopCoroutine("AnimateSylAllCR");
			StartCoroutine("AnimateSylAllCR", param);
		}

		IEnumerator AnimateSylAllCR(List<object> param)
		{
			if (aEnv == null)
			{
				aEnv = this.GetComponent<AudioSource>();
			}

			Color lastColor = Color.white;

			float pause = 0.5f;


			if ((float)param[1] > 0)
			{
				yield return new WaitForSeconds((float)param[1]);
			}

			bool first = true;
			// Letters sharing a color count as one syllable. A clip plays only when the color
			// changes from the previous letter, after a 0.5 s pause for the first group and 1 s
			// for later ones. Every letter is animated either way.
			foreach (Count_Syllables_Letter csl in (List<Count_Syllables_Letter>)param[2])
			{
				if (csl.GetColor() != lastColor)
				{
					lastColor = csl.GetColor();

					yield return new WaitForSeconds(pause);

					VFS sndVFs = ((VFS)param[3]);

					Debug.Log("<challenge> " + csl.GetSylGroup());
					// first is true only for the first group, which lets the teacher clip lookup
					// treat the opening syllable differently.
					AudioClip ac = GetAudioClipTeacherSyllable(sndVFs, csl.GetSylGroup(), first, null);

					if (ac == null)
					{
						ac = sndVFs.Get<AudioClip>(RemoveAccents(csl.GetSylGroup()), true);
					}

					if (ac)
					{
						aEnv.PlayOneShot(ac);
					}
					first = false;
				}
				csl.AnimateOnTouch();
				pause = 1.0f;
			}

			// With a callback, waits 0.5 s plus any end delay, then sends EnableInteraction to it;
			// the receiver may ignore the message.
			if ((GameObject)param[0] != null)
			{
				yield return new WaitForSeconds(0.5f);
				GameObject call = (GameObject)param[0];

				if ((float)param[4] != 0)
				{
					yield return new WaitForSeconds((float)param[4]);
				}

				call.SendMessage("EnableInteraction", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Starts playback and returns at once with the expected duration. Each non-null clip adds
		/// its length plus the delay, including after the last one. Example: clips of 1.2 s and 0.8
		/// s with a 0.5 s delay give 3.0 s.
		/// </summary>
		public float PlayAudioSecuence(AudioClip[] audioSeq, float delayBetweenAudios = 0.0f)
		{
			if (aEnv == null)
			{
				aEnv = this.GetComponent<AudioSource>();
			}
			StartCoroutine(PlayAudioSecuenceCR(audioSeq, delayBetweenAudios));

			float totalLength = 0f;
			foreach (AudioClip ac in audioSeq)
			{
				if (ac != null)
				{
					totalLength = totalLength + ac.length + delayBetweenAudios;
				}
			}
			return totalLength;

		}

		IEnumerator PlayAudioSecuenceCR(AudioClip[] audioSeq, float delayBetweenAudios = 0.1f)
		{
			foreach (AudioClip ac in audioSeq)
			{
				if (ac != null)
				{
					aEnv.PlayOneShot(ac);

					// Waits out each clip so clips do not overlap; null entries are skipped with
					// no wait.
					yield return new WaitForSeconds(ac.length + delayBetweenAudios);
				}

			}
		}

		// text animations


		public void AnimateTextWords(string text, Text output, float pauseTime, string hexColor = "yellow", VFS soundVfs = null)
		{
			// Ignored while any text animation runs, since all three share animationInProgress.
			if (animationInProgress)
			{
				return;
			}

			StartCoroutine(AnimateTextWordsCR(text, output, pauseTime, hexColor, soundVfs));
		}
		/// <summary>
		/// Highlights one word at a time. Audio lookup runs inside the inner loop, at the current
		/// word only, so each word's clip plays once.
		/// </summary>
		private IEnumerator AnimateTextWordsCR(string text, Text output, float pauseTime, string hexColor, VFS soundVfs)
		{
			animationInProgress = true;

			int index = 0;
			// Words are split on single spaces. The outer loop runs once per word, and index picks
			// which word is wrapped in the color tag while the whole line is rebuilt.
			string[] words = text.Split(' ');

			float basePauseTime = pauseTime;

			foreach (string lol in words)
			{
				output.text = "";
				string currentWord = "";
				for (int j = 0; j < words.Length; j++)
				{
					if (j == index)
					{
						currentWord = words[j];
						output.text += "<color=\"#" + hexColor + "\">" + words[j] + "</color>";
					}
					else
					{
						output.text += words[j];
					}

					if (j < words.Length - 1)
					{
						output.text += " ";
					}

					// if voice 
					if (soundVfs != null && j == index)
					{
						if (aEnv == null)
						{
							aEnv = this.GetComponent<AudioSource>();
						}

						AudioClip ac = soundVfs.Get<AudioClip>(currentWord, true);

						if (ac != null)
						{
							aEnv.PlayOneShot(ac);
							// When the word has a clip, this step waits the clip length plus the
							// base pause. pauseTime is reset to the base value for the next word.
							pauseTime = ac.length + basePauseTime;
						}
					}
				}

				index++;

				yield return new WaitForSeconds(pauseTime);
				pauseTime = basePauseTime;

			}

			animationInProgress = false;

		}


		public void AnimateTextLetters(string text, Text output, float pauseTime, Color color, VFS soundVfs = null, GameObject callback = null, string forceVariant = "")
		{
			if (animationInProgress)
			{
				return;
			}
			StartCoroutine(AnimateTextLettersCR(text, output, pauseTime, color, soundVfs, callback, forceVariant));
		}

		private IEnumerator AnimateTextLettersCR(string text, Text output, float pauseTime, Color color, VFS soundVfs, GameObject callback, string forceVariant)
		{
			string hexColor = ColorUtility.ToHtmlStringRGB(color); // para que sólo tome los valores de la letra
			animationInProgress = true;

			int index = 0;
			char[] words = text.ToCharArray();

			float basePauseTime = pauseTime;


			bool skipStartLetterIncrement = false;
			foreach (char letter in words)
			{
				skipStartLetterIncrement = false;
				output.text = "";
				string currentLetter = "";
				for (int j = 0; j < words.Length; j++)
				{

					if (j == index)
					{
						currentLetter = words[j].ToString();

						if (j + 1 < words.Length)
						{
							// The digraphs ll and rr (the same character twice) and ch are
							// highlighted and voiced as one unit. j++ skips drawing the second
							// character, which is already inside the tag, and index advances by
							// two after the step. Example: "perro" shows p, e, rr, o.
							if (words[j + 1] == words[j] && words[j].ToString().ToLower() == "l")
							{
								currentLetter = "ll";
								skipStartLetterIncrement = true;
							}
							else if (words[j + 1] == words[j] && words[j].ToString().ToLower() == "r")
							{
								currentLetter = "rr";
								skipStartLetterIncrement = true;
							}
							else if (words[j + 1].ToString().ToLower() == "h" && words[j].ToString().ToLower() == "c")
							{
								currentLetter = "ch";
								skipStartLetterIncrement = true;
							}

						}

						output.text += "<color=\"#" + hexColor + "\">" + currentLetter + "</color>";
					}
					else
					{
						output.text += words[j].ToString();
					}

					if (skipStartLetterIncrement && j == index)
					{
						j++;
					}
				}

				// if voice 
				if (soundVfs != null)
				{
					if (aEnv == null)
					{
						aEnv = this.GetComponent<AudioSource>();
					}


					// Adds an AudioSource if the object has none, so PlayOneShot has a source.
					if (aEnv == null)
					{
						aEnv = this.gameObject.AddComponent<AudioSource>();
					}

					// Accents are removed before lookup. Without forceVariant, a "c" at the start
					// and an "r" after the start look for a "_2" clip. Each lookup then falls back
					// to "_1" and to the bare letter. Example: "cama" tries "c_2", then "c_1",
					// then "c".
					currentLetter = RemoveAccents(currentLetter);
					AudioClip ac = null;

					string sylVar = forceVariant;
					if (string.IsNullOrEmpty(sylVar))
					{
						switch (currentLetter.ToLower())
						{
							case "c":
								if (index == 0) sylVar = "_2";
								break;
							case "r":
								if (index > 0) sylVar = "_2";
								break;
						}
					}
					ac = soundVfs.Get<AudioClip>(currentLetter + sylVar, true);
					if (ac == null) { ac = soundVfs.Get<AudioClip>(currentLetter + "_1", true); }
					if (ac == null) { ac = soundVfs.Get<AudioClip>(currentLetter, true); }


					if (ac != null)
					{
						Debug.Log("Playing phonetic : " + ac.name);
						aEnv.PlayOneShot(ac);
						pauseTime = ac.length + basePauseTime;
					}
				}


				index++;

				if (skipStartLetterIncrement)
				{
					index++;
				}

				yield return new WaitForSeconds(pauseTime);
				pauseTime = basePauseTime;


			}

			// Restores the plain text and clears the flag before sending
			// OnAnimateTextLettersComplete to the callback.
			output.text = text;

			animationInProgress = false;

			if (callback != null)
			{
				callback.SendMessage("OnAnimateTextLettersComplete", SendMessageOptions.DontRequireReceiver);
			}
		}



		public void AnimateTextSyllables(SylWord[] words, Text output, float pauseTime, string hexColor = "yellow", VFS soundVfs = null, bool capitalizeFirst = false)
		{
			if (animationInProgress)
			{
				return;
			}
			StartCoroutine(AnimateTextSyllablesCR(words, output, pauseTime, hexColor, soundVfs, capitalizeFirst));
		}
		private IEnumerator AnimateTextSyllablesCR(SylWord[] words, Text output, float pauseTime, string hexColor, VFS soundVfs, bool capitalizeFirst)
		{
			animationInProgress = true;

			// phrase holds every syllable in order, with a " " entry after each word. When
			// capitalizeFirst is set, only the first syllable of the first word is capitalized.
			List<string> phrase = new List<string>();

			float basePauseTime = pauseTime;

			bool firstWord = true;
			foreach (SylWord sw in words)
			{

				foreach (string syl in sw.syllables)
				{
					// if is first word, capitalize
					if (capitalizeFirst && firstWord)
					{
						string newSyl = syl;

						char[] chSyl = newSyl.ToCharArray();

						for (int ggg = 0; ggg < chSyl.Length; ggg++)
						{
							if (ggg == 0)
							{
								newSyl = chSyl[0].ToString().ToUpper();
							}
							else
							{
								newSyl = newSyl + chSyl[ggg].ToString();
							}
						}

						firstWord = false;
						phrase.Add(newSyl);

					}
					else
					{
						phrase.Add(syl);
					}

				}
				phrase.Add(" ");
			}



			int index = 0;
			foreach (string syl in phrase)
			{
				output.text = "";
				string currentSyl = "";
				// Stops before the last entry, which is the trailing space, so the shown text has
				// no final blank. Space entries still take a step but play no audio.
				for (int j = 0; j < phrase.Count - 1; j++)
				{
					if (j == index)
					{
						currentSyl = phrase[j];
						output.text += "<color=\"#" + hexColor + "\">" + currentSyl + "</color>";
					}
					else
					{
						output.text += phrase[j];
					}
				}


				if (!string.IsNullOrEmpty(currentSyl.Trim()) && soundVfs != null)
				{
					currentSyl = currentSyl.ToLower();
					// this is for phrases
					if (aEnv == null)
					{
						aEnv = this.GetComponent<AudioSource>();
					}

					// A phrase that opens with "ra" through "ru" is looked up as "rra" through
					// "rru".
					if (index == 0)
					{
						if (currentSyl == "ra" || currentSyl == "re" || currentSyl == "ri" || currentSyl == "ro" || currentSyl == "ru")
						{
							currentSyl = "r" + currentSyl;
						}
					}

					// Lookup falls back from the lowercase syllable to its unaccented form, and
					// then to the unaccented form with a trailing "_".
					AudioClip ac = soundVfs.Get<AudioClip>(currentSyl, true);

					if (ac == null)
					{
						ac = soundVfs.Get<AudioClip>(RemoveAccents(currentSyl), true);
					}

					if (ac == null)
					{
						ac = soundVfs.Get<AudioClip>(RemoveAccents(currentSyl) + "_", true);
					}

					if (ac != null)
					{
						aEnv.PlayOneShot(ac);
						pauseTime = ac.length + basePauseTime;
					}
				}

				index++;

				yield return new WaitForSeconds(pauseTime);

			}

			animationInProgress = false;
		}

		/// <summary>
		/// Maps acute vowels and ü/Ü to plain vowels of the same case, one character at a time. Any
		/// other character, ñ included, passes through unchanged.
		/// </summary>
		public string RemoveAccents(string text)
		{
			string n = "";
			foreach (char cc in text.ToCharArray())
			{
				string c = cc.ToString();
				if (c == "á") { c = "a"; }
				if (c == "é") { c = "e"; }
				if (c == "í") { c = "i"; }
				if (c == "ó") { c = "o"; }
				if (c == "ú") { c = "u"; }

				if (c == "Á") { c = "A"; }
				if (c == "É") { c = "E"; }
				if (c == "Í") { c = "I"; }
				if (c == "Ó") { c = "O"; }
				if (c == "Ú") { c = "U"; }

				if (c == "ü") { c = "u"; }
				if (c == "Ü") { c = "U"; }


				if (c == "á") { c = "a"; }
				if (c == "é") { c = "e"; }
				if (c == "í") { c = "i"; }
				if (c == "ó") { c = "o"; }
				if (c == "ú") { c = "u"; }

				if (c == "Á") { c = "A"; }
				if (c == "É") { c = "E"; }
				if (c == "Í") { c = "I"; }
				if (c == "Ó") { c = "O"; }
				if (c == "Ú") { c = "U"; }

				if (c == "ü") { c = "u"; }
				if (c == "Ü") { c = "U"; }

				n = n + c;
			}


			return n;
		}
	}
