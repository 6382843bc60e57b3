/*
 * Pairs one crossword entry with the letter-cell objects created for it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CrossWordGame
{
	public class CrossWordCharSequence
	{
		//Word
		public CrossWord word;
		//Chars
		public List<GameObject> chars = new List<GameObject>();
	}
}
