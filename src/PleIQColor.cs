using UnityEngine;

/// <summary>
/// Pl e IQ color.
/// </summary>
public class PleIQColor
{
	public string name;
	public Color color;

	/// <summary>
	/// Stores the name and color as given, with no checks.
	/// </summary>
	public PleIQColor(string name, Color color)
	{
		this.name = name;
		this.color = color;
	}
}
