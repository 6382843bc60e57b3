using UnityEngine;

/// <summary>
/// Pl e IQ request.
/// </summary>
public class PleIQRequest
{
	//Request var for BaseIntelligences
	public static bool needBaseInfoIntelligences;

	/// <summary>
	/// Haves the request.
	/// </summary>
	/// <returns><c>true</c>, if request was haved, <c>false</c> otherwise.</returns>
	public static bool HaveRequest()
	{
		//check all request var
		if (needBaseInfoIntelligences)
			return true;

		// Add each new request flag above so this reports any pending request.
		return false;
	}
}
