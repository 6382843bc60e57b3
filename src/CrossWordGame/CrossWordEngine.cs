/*
 * Lays out a small crossword in a UI panel and checks typed answers. Initialize places a random
 * base word down one column. It crosses as many of its letters as it can with horizontal words,
 * and records each word's cells in usedWords and a clickable highlight in highLights. A highlight
 * click sets wordSelected and current. OnWordEnter then copies each typed character from uiInput
 * into the next blank cell of that word. When the length matches, it either turns the letters
 * green or clears them, and reports the result to eventsCallback with SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace CrossWordGame
{
    public class CrossWordEngine : MonoBehaviour
    {

        [Header("Data")]
        public CrossWord[] baseWords;
        public CrossWord[] words;
        CrossWord baseWord;

        [Header("Events")]
        public GameObject eventsCallback;

        [NonSerialized]
        public InputField uiInput;
        [NonSerialized]
        public CrossWord wordSelected;

        /// <summary>
        /// One entry per placed word, with the base word added last; lookups match on the CrossWord
        /// reference.
        /// </summary>
        [NonSerialized]
        public List<CrossWordCharSequence> usedWords = new List<CrossWordCharSequence>();

        [NonSerialized]
        public List<CrossWordHighlite> highLights = new List<CrossWordHighlite>();

        GameObject prefabChar;
        GameObject highLight;
        float blockSize = 16;

        [NonSerialized]
        public CrossWordHighlite current;
        TouchScreenKeyboard keyboard;
        /// <summary>
        /// Input length seen on the previous OnWordEnter call, used to tell one appended character
        /// from any other edit.
        /// </summary>
        int inputTextLen;

        /// <summary>
        /// Relies on child order: 0 is the letter-cell template, 1 the highlight template, and
        /// child 2's first child holds the InputField.
        /// </summary>
        void Awake()
        {

            prefabChar = transform.GetChild(0).gameObject;
            highLight = transform.GetChild(1).gameObject;
            uiInput = transform.GetChild(2).GetChild(0).gameObject.GetComponent<InputField>();
        }

        /// <summary>
        /// Cells are a quarter of b, and the gap hbs is a quarter of a cell, so for b = 64 a cell
        /// is 16, the gap 4 and the stride 20. Always returns true.
        /// </summary>
        public bool Initialize(float b)
        {
            blockSize = b / 4;

            baseWord = baseWords[UnityEngine.Random.Range(0, baseWords.Length)];
            MathUtils.Shuffle(words);

            //Create the words which intersect the base word

            float hbs = blockSize / 4;
            float blockSizePlusOffset = blockSize + hbs;

            prefabChar.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize;
            highLight.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize;


            // x stays 0 and y drops one stride per base letter, so the base word runs down a
            // column; MIN and MAX track the crossing words' left and right reach for centering.
            float x = 0;
            float y = 0;
            float MIN = 0;
            float MAX = 1;

            CrossWordCharSequence baseWordSeq = new CrossWordCharSequence();
            baseWordSeq.word = baseWord;


            foreach (char c in baseWord.word)
            {

                GameObject ch = Instantiate(prefabChar, transform);
                ch.name = c.ToString();
                ch.transform.GetChild(0).GetComponent<Text>().text = "";

                ch.SetActive(true);

                baseWordSeq.chars.Add(ch);

                ch.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

                foreach (CrossWord w in words)
                {

                    if (w.picked == false && w.word.Contains(c.ToString()))
                    {

                        //We can create a word by this crossword
                        int idx = w.word.IndexOf(c);

                        // Only the first unpicked word holding this letter is used, and it is
                        // marked picked before the length check, so even a rejected word is never
                        // offered again.
                        w.picked = true;

                        char[] arr = w.word.ToCharArray();

                        // Shifts the word left by idx strides so its crossing letter lands on x =
                        // 0: CAT crossing at A (idx 1) with stride 20 puts its cells at -20, 0 and
                        // 20.
                        float _x = -idx * blockSizePlusOffset;

                        // Allows at most four letters before the crossing and four from it on; a
                        // six-letter word crossing at idx 1 has five from it, so it is skipped and
                        // the search continues.
                        if (idx > 4 || arr.Length - idx > 4)
                        {
                            // Should never be here in normal world conditions for so small amount of chars
                            Debug.Log(w.word + " idx too long for this position");
                            continue;
                        }

                        if (idx > MIN)
                            MIN = idx + 1;

                        if ((arr.Length - idx) > MAX)
                            MAX = arr.Length - (idx + 1);

                        bool first = true;
                        CrossWordCharSequence wordSeq = new CrossWordCharSequence();
                        foreach (char l in arr)
                        {

                            GameObject ch1 = Instantiate(prefabChar, transform);
                            ch1.name = l.ToString();
                            ch1.GetComponent<RectTransform>().anchoredPosition = new Vector2(_x, y);
                            ch1.SetActive(true);

                            wordSeq.chars.Add(ch1);

                            if (first)
                            {
                                // Made once per word at its first cell, offset by half a cell and
                                // spanning all cells minus the trailing gap: five letters with
                                // stride 20 and gap 4 give a width of 96.
                                CrossWordHighlite crossWordHighlite = Create(w, new Vector2(_x - blockSize / 2, y),
                                    new Vector2(blockSizePlusOffset * arr.Length - hbs, blockSize), Quaternion.identity);
                                highLights.Add(crossWordHighlite);
                                first = false;
                            }

                            _x += blockSizePlusOffset;
                        }

                        wordSeq.word = w;
                        usedWords.Add(wordSeq);

                        break;
                    }
                }

                y -= blockSizePlusOffset;

                // Recomputed for every letter, so only the last pass counts: the panel shifts
                // sideways by half of MAX - MIN strides and up by half the base word's height.
                float ddd = -blockSizePlusOffset;
                float sx = ddd * ((MAX - MIN) / 2);
                float ddd2 = baseWord.word.Length * blockSizePlusOffset;
                float sy = ddd2 / 2;
                GetComponent<RectTransform>().anchoredPosition = new Vector2(sx, sy);


            }

            usedWords.Add(baseWordSeq);

            // Same sizing as the crossing highlights, turned 270 degrees to run down the base
            // column.
            CrossWordHighlite hl = Create(baseWord, new Vector2(0, blockSize / 2),
                new Vector2(blockSizePlusOffset * baseWord.word.Length - hbs, blockSize), Quaternion.Euler(0, 0, 270));
            highLights.Add(hl);

            // Crossing cells overlap the base cells at the shared letters; putting the base cells
            // last in sibling order draws them on top.
            foreach (GameObject g3 in baseWordSeq.chars)
            {
                g3.transform.SetAsLastSibling();
            }

            // Highlights go after every cell so they draw above them, and all start hidden.
            foreach (CrossWordHighlite c in highLights)
            {
                c.go.transform.SetAsLastSibling();
                c.Hide();
            }

            return true;
        }

        public CrossWordHighlite Create(CrossWord id, Vector2 pos, Vector2 size, Quaternion rot)
        {

            GameObject g2 = Instantiate(highLight, transform);
            RectTransform rt = g2.GetComponent<RectTransform>();
            g2.transform.rotation = rot;
            rt.anchoredPosition = pos;
            rt.sizeDelta = size;

            CrossWordHighlite crossWordHighlite = new CrossWordHighlite(this, id, g2, rt, eventsCallback);

            g2.SetActive(true);

            return crossWordHighlite;


        }

        /// <summary>
        /// Expects wordSelected to come from a highlight click; if no sequence matches it, entries
        /// stays null and the loops below throw.
        /// </summary>
        public void OnWordEnter()
        {

            GameObject[] entries = null;
            foreach (CrossWordCharSequence seq in usedWords)
            {

                if (seq.word == wordSelected)
                {

                    entries = seq.chars.ToArray();
                    break;
                }
            }


            // Once input has started, any change other than one appended character counts as a
            // deletion: going from 3 to 2 characters clears every cell and the field, but going up
            // from 0 does not.
            if (inputTextLen != uiInput.text.Length - 1 && inputTextLen != 0)
            {

                //Backspace
                foreach (GameObject g in entries)
                {

                    g.transform.GetChild(0).GetComponent<Text>().text = "";
                }

                uiInput.text = "";

            }

            inputTextLen = uiInput.text.Length;

            // Only the newest character goes into the first blank cell, so cells fill left to
            // right; that cell moves last so it draws above overlapping cells.
            foreach (GameObject g in entries)
            {

                Text t = g.transform.GetChild(0).GetComponent<Text>();

                if (string.IsNullOrEmpty(t.text))
                {

                    string res = uiInput.text;

                    g.transform.SetAsLastSibling();

                    if (res.Length > 0)
                        t.text = res[res.Length - 1] + "";

                    break;
                }
            }

            // Tested only at full length, with an exact, case-sensitive comparison.
            if(wordSelected.word.Length == uiInput.text.Length)
            {
                //Check result

                if(wordSelected.word == uiInput.text)
                {

                       
                            foreach (CrossWordCharSequence seq in usedWords)
                            {

                                if (seq.word == wordSelected)
                                {

                                    if(keyboard != null)
                                    keyboard.active = false;

                                    //Highlight
                                    foreach(GameObject g in entries)
                                    {

                                        Text txt = g.transform.GetChild(0).GetComponent<Text>();

                                        txt.text = "<color=green>"+ txt.text +"</color>";
                              
                                    }

                                // Hides the solved highlight and reports success; the return skips
                                // the debug log.
                                current.go.gameObject.SetActive(false);
                                eventsCallback.SendMessage("OnDropCorrect", "");

                                return;
                            }
                        }


               
                }
                else
                {
                    //Wrong input

                    foreach (GameObject g in entries)
                    {

                            // A wrong full-length answer clears the cells and field, and
                            // OnDropWrong carries the expected word.
                            g.transform.GetChild(0).GetComponent<Text>().text = "";
                    }

                    uiInput.text = "";
                    eventsCallback.SendMessage("OnDropWrong", wordSelected.word);
                }
                    
             
            }


            Debug.Log(wordSelected.word + " = " + uiInput.text + " ? ");

            

        }


        public int GetUsedWordsAmount()
        {
            return usedWords.Count;
        }
    }

}
