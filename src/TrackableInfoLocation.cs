using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trackable info location.
/// </summary>
public class TrackableInfoLocation
{
	public string nameTrackable;
}

/// <summary>
/// Trackable info location cube.
/// </summary>
public class TrackableInfoLocationCube : TrackableInfoLocation
{
	public int numCube;

	/// <summary>
	/// Name and cube number are stored as given, with no checks.
	/// </summary>
	public TrackableInfoLocationCube(string s, int n)
	{
		nameTrackable = s;
		numCube = n;
	}
}

/// <summary>
/// Trackable info location book.
/// </summary>
public class TrackableInfoLocationBook
{
	/// <summary>
	/// Parallel to pagesInBook: the same index holds that page's book name, and duplicates are
	/// kept.
	/// </summary>
	public List<string> books;
	public List<RalraRa.InfoPage> pagesInBook;

	public TrackableInfoLocationBook(RalraRa.InfoPage ip)
	{
		AddInfoPage(ip);
	}

	/// <summary>
	/// Adds the info page.
	/// </summary>
	/// <param name="ip">Ip.</param>
	public void AddInfoPage (RalraRa.InfoPage ip)
	{
		if (null == this.pagesInBook)
			this.pagesInBook = new List<RalraRa.InfoPage> ();
		if (null == this.books)
			this.books = new List<string> ();
		
		this.pagesInBook.Add (ip);
		this.books.Add (ip.book);
	}

	/// <summary>
	/// Gets the info page by book.
	/// </summary>
	/// <returns>The info page by book.</returns>
	/// <param name="b">The book.</param>
	public RalraRa.InfoPage GetInfoPageByBook (string b)
	{
		// Returns the first page added for that book, or null when none matches.
		foreach (RalraRa.InfoPage ip in this.pagesInBook)
		{
			if (ip.book == b)
				return ip;
		}

		return null;
	}
}
