/*
 * Serializable record of one fill task: names, texture file, target color id and color options.
 */
using UnityEngine;

namespace Challenge_VIS_NAT_1 {
[System.Serializable]
public class FillPattern {
	public string	experience;
	public string	nameInQuestion;
	public string	nameFileTexture;
	public int		color_id;
	public int[]	colors;

	private FillPattern() {
	}
}
}
