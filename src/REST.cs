/*
 * Builds UnityWebRequest calls to the app's backend and to a separate promo service, and
 * interprets their results. Each request builder may show the loading window, and most set a JWT
 * header from GetJWT. The matching WaitForRequest coroutine sends the request, hides that window
 * when loader is set, and reports an integer outcome to its callback. After a 401, DoParse_Error
 * turns the error body into flags on DataController.instance.api, and a session_expired error is
 * reported as 10. Successful bodies go into shared state on DataController or ChildrensController,
 * and the books-progress call reads the book list that the books call stores.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;
using SimpleJSON;
using UnityEngine.Networking;

/// <summary>
/// Error flags filled in by DoParse_Error and read from DataController.instance.api by callers
/// after a failed request; each flag matches one error string from the server.
/// </summary>
public class ErrorApi
{
	public bool sessionExpired;
	public bool sessionCapacityFull;
	public bool codeInvalid;
	public bool codeInUse;
	public bool codeLicenseActive;
	public bool profileCapacityExceeded;
	public bool recordNotFound;
	public bool challengeSlugNotFound;
}

public class REST : MonoBehaviour
{
	private const string SESSION_EXPIRED_MESSAGE = "session_expired";
	private const string SESSION_CAPACITY_FULL = "session_capacity_full";
	private const string CODE_INVALID_MESSAGE = "invalid_code";
	private const string CODE_IN_USE_MESSAGE = "in_use";
	private const string CODE_LICENSE_ACTIVED = "not_expired";
	private const string PROFILE_CAPACITY_EXCEEDED = "profile_capacity_exceeded";
	private const string RECORD_NOT_FOUND = "record_not_found";
	private const string CHALLENGE_SLUG_NOT_FOUND = "challenge_param_invalid";

	/// <summary>
	/// Token used for the most recent Authorization header; it is overwritten by every request
	/// builder that calls GetJWT.
	/// </summary>
	public string jwtAux;

	public static string urlServer = "https://api.edu-toys.example/";

	public HttpWebRequest http;
	/// <summary>
	/// Static, so it is shared by every REST subclass instance: it holds the HTTP status of the
	/// last failed request seen by a WaitForRequest coroutine that records it, and success leaves
	/// it unchanged.
	/// </summary>
	public static long code;
	/// <summary>
	/// When true, the Calbenix and Bravefen books/scores builders show the loading window, and
	/// every shown WaitForRequest coroutine hides it after the response arrives.
	/// </summary>
	public bool loader;
	public bool waiting = true;
	/// <summary>
	/// Last error string read by DoParse_Error; each matching key overwrites it, so after a call it
	/// holds the value from the last key present, in the order api, pleiq_code, calbenix_codes,
	/// challenge_slug, user.
	/// </summary>
	string errorMsg;
	public bool responseReady;

	/// <summary>
	/// Set before building a request, because the builders and the wait coroutines read loader at
	/// the time they run.
	/// </summary>
	public void UseLoader(bool use)
	{
		loader = use;
	}

	/// <summary>
	/// Shows the loading window only if loader is on and it is not already displayed, so repeated
	/// calls do not open it twice.
	/// </summary>
	public void ReviewWindowsLoader()
	{
		if ((loader) && (!UIViewsController.instance.displayedWindowsLoading))
		{
			UIViewsController.instance.DisplayWindowsLoading();
		}
	}

	/// <summary>
	/// Chooses the token by app user type: a PARENT build uses the parent's token and a SCHOOL
	/// build uses the school account's token. Any other type gives null, and the header then
	/// becomes just "JWT ".
	/// </summary>
	public string GetJWT()
	{
		if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
		{
			return DataController.instance.parent.jwt;
		}
		else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
		{
			return DataController.instance.schoolUniqueAccount.jwt;
		}
		return null;
	}

	/// <summary>
	/// Exact, case-sensitive match: "true" gives true, while "True" or "1" give false; a null value
	/// throws.
	/// </summary>
	public bool GetBooleanValue(string value)
	{
		return value.Equals("true");
	}

	/// <summary>
	/// Clears most flags first, then sets the ones matching the first message of each known error
	/// key. For example {"errors":{"api":["session_expired"]}} leaves only sessionExpired true. An
	/// empty body is not parsed, but the flags are still cleared; a null body throws.
	/// </summary>
	public void DoParse_Error(string textToParse)
	{
		DataController.instance.api.sessionExpired = false;
		DataController.instance.api.codeInvalid = false;
		DataController.instance.api.codeInUse = false;
		DataController.instance.api.profileCapacityExceeded = false;
		DataController.instance.api.recordNotFound = false;
		DataController.instance.api.challengeSlugNotFound = false;

		Debug.LogWarning("<api><error> = DoParse_Error: " + textToParse);

		if (!textToParse.Equals(""))
		{
			JSONNode data = JSON.Parse(textToParse);
			if (data["errors"].Value != null)
			{
				if (data["errors"]["api"] != null)
				{
					// Only the first entry of the error array is checked; any later messages under
					// the same key are ignored.
					errorMsg = data["errors"]["api"][0].Value;
					if (SESSION_EXPIRED_MESSAGE.Equals(errorMsg))
					{
						DataController.instance.api.sessionExpired = true;
						Debug.LogWarning("<api><error> = SESSION EXPIRED <<");
					}
					else if (SESSION_CAPACITY_FULL.Equals(errorMsg))
					{
						DataController.instance.api.sessionCapacityFull = true;
						Debug.LogWarning("<api><error> = SESSION CAPACITY FULL <<");
					}

					// A separate chain from the session checks above; one message can match only
					// one constant, so at most one flag is set per key.
					if (RECORD_NOT_FOUND.Equals(errorMsg))
					{
						DataController.instance.api.recordNotFound = true;
						Debug.LogWarning("<api><error> = RECORD NOT FOUND <<");
					}
					else if (CHALLENGE_SLUG_NOT_FOUND.Equals(errorMsg))
					{
						DataController.instance.api.challengeSlugNotFound = true;
						Debug.LogWarning("<api><error> = CHALLENGE SLUG NOT FOUND <<");
					}
				}

				// "pleiq_code" and "calbenix_codes" map to the same three flags, so either key
				// gives the caller the same result.
				if (data["errors"]["pleiq_code"] != null)
				{
					errorMsg = data["errors"]["pleiq_code"][0].Value;

					if (CODE_INVALID_MESSAGE.Equals(errorMsg))
					{
						DataController.instance.api.codeInvalid = true;
						Debug.LogWarning("<api><error> = INVALID CODE");
					}
					else if (CODE_IN_USE_MESSAGE.Equals(errorMsg))
					{
						DataController.instance.api.codeInUse = true;
						Debug.LogWarning("<api><error> = IN USE CODE");
					}
					else if (CODE_LICENSE_ACTIVED.Equals(errorMsg))
					{
						DataController.instance.api.codeLicenseActive = true;
						Debug.LogWarning("<api><error> = LICENSE ACTIVED");
					}
				}

				if (data["errors"]["calbenix_codes"] != null)
				{
					errorMsg = data["errors"]["calbenix_codes"][0].Value;

					if (CODE_INVALID_MESSAGE.Equals(errorMsg))
					{
						DataController.instance.api.codeInvalid = true;
						Debug.LogWarning("<api><error> = INVALID CODE");
					}
					else if (CODE_IN_USE_MESSAGE.Equals(errorMsg))
					{
						DataController.instance.api.codeInUse = true;
						Debug.LogWarning("<api><error> = IN USE CODE");
					}
					else if (CODE_LICENSE_ACTIVED.Equals(errorMsg))
					{
						DataController.instance.api.codeLicenseActive = true;
						Debug.LogWarning("<api><error> = LICENSE ACTIVED");
					}
				}

				// The same not-found flag can be set here or by the "api" key above, so callers
				// cannot tell which key reported it.
				if (data["errors"]["challenge_slug"] != null)
				{
					errorMsg = data["errors"]["challenge_slug"][0].Value;

					if (CHALLENGE_SLUG_NOT_FOUND.Equals(errorMsg))
					{
						DataController.instance.api.challengeSlugNotFound = true;
						Debug.LogWarning("<api><error> = CHALLENGE SLUG NOT FOUND <<");
					}
				}

				// Profile capacity is only reported under the "user" key, not under "api".
				if (data["errors"]["user"] != null)
				{
					errorMsg = data["errors"]["user"][0].Value;
					if (PROFILE_CAPACITY_EXCEEDED.Equals(errorMsg))
					{
						DataController.instance.api.profileCapacityExceeded = true;
						Debug.LogWarning("<api><error> = PROFILE CAPACITY EXCEEDED <<");
					}
				}
			}
			else
			{
				Debug.Log("<api><error> = DoParse_Error - No have errors");
			}
		}
	}

	/// <summary>
	/// Reads the whole body of the error response carried by a WebException; the using blocks
	/// dispose the reader and the stream once the text is read.
	/// </summary>
	public string GetJSONResponse(WebException ex)
	{
		using (var stream = ex.Response.GetResponseStream())
		using (var reader = new System.IO.StreamReader(stream))
		{
			return reader.ReadToEnd();
		}
	}

	/// <summary>
	/// Same as the WebException overload, but for a normal HttpWebResponse.
	/// </summary>
	public string GetJSONResponse(HttpWebResponse resp)
	{
		using (var stream = resp.GetResponseStream())
		{
			using (var reader = new System.IO.StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}
	}

	/// <summary>
	/// Puts the two flags back to their initial values (responseReady false, waiting true), as on a
	/// fresh instance.
	/// </summary>
	public void ResetParameters()
	{
		responseReady = false;
		waiting = true;
	}

	/// <summary>
	/// TLS validation callback: a host-name mismatch or a missing certificate rejects at once.
	/// Other policy errors lead to a rebuild of the chain with online revocation checks, and the
	/// certificate is rejected if that rebuild fails.
	/// </summary>
	public bool MyRemoteCertificateValidationCallback(System.Object sender,
		X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
		bool isOk = true;
		if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
		{
			return false;
		}
		// If there are errors in the certificate chain,
		// look at each error to determine the cause.
		if (sslPolicyErrors != SslPolicyErrors.None)
		{
			// Rebuilds only for statuses other than RevocationStatusUnknown; if every status is
			// RevocationStatusUnknown, no rebuild happens and isOk stays true.
			for (int i = 0; i < chain.ChainStatus.Length; i++)
			{
				if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
				{
					chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
					chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
					// One-minute limit for fetching revocation data during Build.
					chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
					chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
					// The cast requires the certificate to be an X509Certificate2, and it throws
					// otherwise; the first failed build stops the loop.
					bool chainIsValid = chain.Build((X509Certificate2)certificate);
					if (!chainIsValid)
					{
						isOk = false;
						break;
					}
				}
			}
		}
		return isOk;
	}
}

/// <summary>
/// Sends promo invitation requests to a separate service, not to urlServer, and no JWT header is
/// set.
/// </summary>
public class REST_CaldaRio : REST
{
	private const string ABC_API_URL = "https://api.promo-service.example";
	private const string PROMO_SLUG = "ABCINV01";

	#region CALDARIO USER
	/// <summary>
	/// Builds a PUT whose JSON body comes from JsonUtility over CaldaRioInvitationForm, with the
	/// language taken as the lower-cased text of DataController.lang and the fixed promotion slug.
	/// The request is returned unsent.
	/// </summary>
	public UnityWebRequest PUT_CaldaRioInvitation_UWR(string name, string email)
	{
		UnityWebRequest req = new UnityWebRequest(ABC_API_URL + "/activation-code/promo", "PUT");
		req.chunkedTransfer = false;
		CaldaRioInvitationForm data = new CaldaRioInvitationForm();
		data.email = email;
		data.name = name;
		data.language = DataController.lang.ToString().ToLower();
		data.promotionSlug = PROMO_SLUG;
		string json = JsonUtility.ToJson(data);
		Debug.Log("<api> PUT Invitation - JSON: " + json);
		if (json != null)
		{
			byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(json);
			req.uploadHandler = new UploadHandlerRaw(bodyRaw);
			req.downloadHandler = new DownloadHandlerBuffer();
			req.SetRequestHeader("Content-Type", "application/json");
		}
		return req;
	}

	/// <summary>
	/// Uses its own result codes, different from the other wait coroutines: 0 success, 2 for HTTP
	/// 422, 1 for any other network or HTTP error. It does not update the static code field.
	/// </summary>
	public System.Collections.IEnumerator WaitForRequest_PUT_CaldaRioInvitation_UWR(UnityWebRequest data, System.Action<int> action)
	{
		yield return data.SendWebRequest();
		if (loader)
		{
			UIViewsController.instance.HideWindowsLoading();
		}
		if (data.isNetworkError || data.isHttpError)
		{
			long statusCode = data.responseCode;
			Debug.LogWarning(data.error);
			Debug.LogWarning(data.downloadHandler.text);
			if (statusCode == 422)
			{
				action(2);
			}
			else
			{
				action(1);
			}
		}
		else
		{
			action(0);
		}
	}

	#endregion

	/// <summary>
	/// Serialized by JsonUtility, so the public field names become the JSON keys of the invitation
	/// body.
	/// </summary>
	[System.Serializable]
	public class CaldaRioInvitationForm
	{
		public string email;
		public string name;
		public string language;
		public string promotionSlug;
	}
}

public class REST_Calbenix : REST
{
	/// <summary>
	/// Filled only by DoParse_GetScores after a successful scores request.
	/// </summary>
	public CalbenixScore[] childCalbenixScores;

	#region TEMPLATE
	/// <summary>
	/// The body is built by string concatenation and ASCII encoding, so slug must be plain ASCII
	/// with no quotes or backslashes for the body to stay valid JSON. The request is returned
	/// unsent.
	/// </summary>
	public UnityWebRequest POST_SendTemplate_UWR(string slug, string kind)
	{
		Debug.Log("<api><calbenix> = POST_SendTemplate_UWR " + slug);
		if ((loader) && (!UIViewsController.instance.displayedWindowsLoading))
		{
			UIViewsController.instance.DisplayWindowsLoading();
		}
		// The kind string is appended directly to "template", so "3d" gives
		// ".../calbenix/templatethird"-style paths such as "calbenix/template3d".
		UnityWebRequest req = new UnityWebRequest(urlServer + "calbenix/template" + kind, "POST");
		req.chunkedTransfer = false;
		jwtAux = GetJWT();
		byte[] data = System.Text.Encoding.ASCII.GetBytes("{\"slug\":\"" + slug + "\"}");
		req.uploadHandler = new UploadHandlerRaw(data);
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SetRequestHeader("Content-Type", "application/json");
		req.SetRequestHeader("Authorization", "JWT " + jwtAux);
		return req;
	}

	public UnityWebRequest POST_SendTemplate3d_UWR(string slug)
	{
		return POST_SendTemplate_UWR(slug, "3d");
	}

	public UnityWebRequest POST_SendTemplate2d_UWR(string slug)
	{
		return POST_SendTemplate_UWR(slug, "2d");
	}

	/// <summary>
	/// Reports 1 on success, 10 on a 401 whose body says session_expired, and 0 for every other
	/// failure; a successful body is only logged.
	/// </summary>
	public System.Collections.IEnumerator WaitForRequest_SendTemplate_UWR(UnityWebRequest data, System.Action<int> action)
	{
		yield return data.SendWebRequest();
		if (loader)
		{
			UIViewsController.instance.HideWindowsLoading();
		}
		if (data.isNetworkError || data.isHttpError)
		{
			code = data.responseCode;
			if (code == 401)
			{
				Debug.LogError("<api><calbenix> - Token problem");
				DoParse_Error(data.downloadHandler.text);
				if (DataController.instance.api.sessionExpired)
				{
					action(10);
				}
				else
				{
					action(0);
				}
			}
			else
			{
				action(0);
			}
		}
		else
		{
			Debug.Log("<api><calbenix> - DoParse_Template3d " + data.downloadHandler.text);
			action(1);
		}
	}
	#endregion

	#region SCORES
	/// <summary>
	/// The child id goes into the query string as given, with no escaping.
	/// </summary>
	public UnityWebRequest GET_Scores_UWR(string id)
	{
		Debug.Log("<api><sac> = GET_Scores_UWR");
		if ((loader) && (!UIViewsController.instance.displayedWindowsLoading))
		{
			UIViewsController.instance.DisplayWindowsLoading();
		}
		UnityWebRequest req = new UnityWebRequest(urlServer + "/calbenix/progress?child_id=" + id, "GET");
		req.chunkedTransfer = false;
		jwtAux = GetJWT();
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SetRequestHeader("Authorization", "JWT " + jwtAux);
		return req;
	}

	/// <summary>
	/// Same result codes as the template coroutine; on success the body is parsed into
	/// childCalbenixScores before the callback runs, so the callback can read the new scores.
	/// </summary>
	public System.Collections.IEnumerator WaitForRequest_GetScores_UWR(UnityWebRequest data, System.Action<int> action)
	{
		yield return data.SendWebRequest();
		if (loader)
		{
			UIViewsController.instance.HideWindowsLoading();
		}
		if (data.isNetworkError || data.isHttpError)
		{
			code = data.responseCode;
			if (code == 401)
			{
				Debug.LogError("<api><ac><json> - Token problem");
				DoParse_Error(data.downloadHandler.text);
				if (DataController.instance.api.sessionExpired)
				{
					action(10);
				}
				else
				{
					action(0);
				}
			}
			else
			{
				action(0);
			}
		}
		else
		{
			DoParse_GetScores(data.downloadHandler.text);
			action(1);
		}
	}

	public void DoParse_GetScores(string textToParse)
	{
		Debug.Log("<api><ac><json> = DoParse_GetScores: " + textToParse);
		// On success the array is replaced wholesale, and readers of childCalbenixScores see only
		// the latest response.
		childCalbenixScores = NotSoSimpleJSON.Parse<CalbenixScore[]>(textToParse);
	}
	#endregion

	/// <summary>
	/// A value type, so reading an element out of childCalbenixScores gives a copy; changing that
	/// copy does not alter the array.
	/// </summary>
	public struct CalbenixScore
	{
		public string challenge_slug;
		public float score;
	}
}

public class REST_Bravefen : REST
{
	/// <summary>
	/// Static, so the last books URL is shared across all REST_Bravefen instances.
	/// </summary>
	static string urlAux;

	#region BOOKS
	public UnityWebRequest GET_BooksCX_UWR()
	{
		Debug.Log("<api><cx><books> = GET_BooksCX_UWR");
		if ((loader) && (!UIViewsController.instance.displayedWindowsLoading))
		{
			UIViewsController.instance.DisplayWindowsLoading();
		}
		urlAux = urlServer + "bravefen_books";

		UnityWebRequest req = new UnityWebRequest(urlAux, "GET");
		req.chunkedTransfer = false;
		jwtAux = GetJWT();
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SetRequestHeader("Content-Type", "application/json");
		req.SetRequestHeader("Authorization", "JWT " + jwtAux);
		return req;
	}

	/// <summary>
	/// On success the stored book list is replaced by a new list in server order and saved, then
	/// the callback gets 1; failures use the same 0/10 codes as the other coroutines.
	/// </summary>
	public System.Collections.IEnumerator WaitForRequest_BooksCX_UWR(UnityWebRequest data, System.Action<int> action)
	{
		yield return data.SendWebRequest();
		if (loader)
		{
			UIViewsController.instance.HideWindowsLoading();
		}
		if (data.isNetworkError || data.isHttpError)
		{
			code = data.responseCode;
			if (code == 401)
			{
				Debug.LogError("INTELLIGENCES - Token problem");
				DoParse_Error(data.downloadHandler.text);
				if (DataController.instance.api.sessionExpired)
				{
					action(10);
				}
				else
				{
					action(0);
				}
			}
			else
			{
				action(0);
			}
		}
		else
		{
			Debug.Log("<api><cx><json> - DoParse_BooksCX " + data.downloadHandler.text);
			BravefenBookFromServer[] books = NotSoSimpleJSON.Parse<BravefenBookFromServer[]>(data.downloadHandler.text);
			DataController.instance.booksCXInformation.books = new System.Collections.Generic.List<BravefenBookFromServer>();
			foreach (BravefenBookFromServer b in books)
			{
				DataController.instance.booksCXInformation.books.Add(b);
			}
			DataController.instance.SaveBooksCXBaseData();
			action(1);
		}
	}
	#endregion

	#region BOOKS PROGRESS
	/// <summary>
	/// Unlike GET_BooksCX_UWR it never shows the loading window, although the wait coroutine still
	/// hides it when loader is set.
	/// </summary>
	public UnityWebRequest GET_BooksCXProgress_UWR(string id)
	{
		Debug.Log("<api><cx><books> = GET_BooksProgress_UWR " + id);
		UnityWebRequest req = new UnityWebRequest(urlServer + "/children/" + id + "/bravefen_book_scores/current", "GET");
		req.chunkedTransfer = false;
		jwtAux = GetJWT();
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SetRequestHeader("Content-Type", "application/json");
		req.SetRequestHeader("Authorization", "JWT " + jwtAux);
		return req;
	}

	/// <summary>
	/// Needs DataController.instance.booksCXInformation.books to be filled already, for example by
	/// the books request: the result has one entry per stored book, and server progress for unknown
	/// books is dropped.
	/// </summary>
	public System.Collections.IEnumerator WaitForRequest_BooksCXProgress_UWR(UnityWebRequest data, System.Action<int> action)
	{
		yield return data.SendWebRequest();
		if (loader)
		{
			UIViewsController.instance.HideWindowsLoading();
		}
		if (data.isNetworkError || data.isHttpError)
		{
			code = data.responseCode;
			if (code == 401)
			{
				Debug.LogError("INTELLIGENCES - Token problem");
				DoParse_Error(data.downloadHandler.text);
				if (DataController.instance.api.sessionExpired)
				{
					action(10);
				}
				else
				{
					action(0);
				}
			}
			else
			{
				action(0);
			}
		}
		else
		{
			Debug.Log("<api><cx><json> - DoParse_BooksCXProgress " + data.downloadHandler.text);
			BravefenProgressFromServer[] bookProgress = NotSoSimpleJSON.Parse<BravefenProgressFromServer[]>(data.downloadHandler.text);
			System.Collections.Generic.List<BravefenBookFromServer> allBooks = DataController.instance.booksCXInformation.books;
			// A new result object replaces the previous one, so there is no carry-over from
			// another child.
			ChildrensController.instance.childScores = new BravefenProgressResult();
			ChildrensController.instance.childScores.progressByBook = new BravefenBookProgress[allBooks.Count];
			ChildrensController.instance.childScores.totalTimeInAllBooks = 0;
			ChildrensController.instance.childScores.totalOptionsInAllBooks = 0;
			BravefenBookTime mostUsedBook = null;
			BravefenBookTime leastUsedBook = null;
			for (int i = 0; i < allBooks.Count; i++)
			{
				BravefenBookFromServer book = allBooks[i];
				// Matches by string equality of ids; if several entries share a book id, only the
				// first is used.
				BravefenProgressFromServer progress = System.Array.Find(bookProgress, s => s.bravefen_book_id == book.id);

				BravefenBookProgress newBookProgress = new BravefenBookProgress();
				newBookProgress.slug = book.slug;
				// Books with no progress entry keep progress 0 and count toward neither totals nor
				// most/least used.
				if (progress != null)
				{
					newBookProgress.progress = progress.score;
					ChildrensController.instance.childScores.totalTimeInAllBooks += progress.duration;
					ChildrensController.instance.childScores.totalOptionsInAllBooks += progress.completed_options;
					// Strict comparisons keep the earlier book on ties. Example: books A, B, C
					// with durations 30, none, 10 give total 40, most used A and least used C.
					// With a single played book, both point to that book.
					if (mostUsedBook == null || mostUsedBook != null && progress.duration > mostUsedBook.time)
					{
						mostUsedBook = new BravefenBookTime(book.slug, progress.duration);
					}
					if (leastUsedBook == null || leastUsedBook != null && progress.duration < leastUsedBook.time)
					{
						leastUsedBook = new BravefenBookTime(book.slug, progress.duration);
					}
				}
				ChildrensController.instance.childScores.progressByBook[i] = newBookProgress;
			}
			// Both stay null when the child has no progress for any stored book.
			ChildrensController.instance.childScores.mostUsedBookInfo = mostUsedBook;
			ChildrensController.instance.childScores.leastUsedBookInfo = leastUsedBook;
			// Saved under the id of the child currently playing, whatever id the request was built
			// with.
			DataController.instance.SaveCXProgressResultData(ChildrensController.instance.childPlaying.id);
			action(1);
		}
	}

	#endregion
}

/// <summary>
/// Per-book progress in the same order as the stored book list.
/// </summary>
[System.Serializable]
public class BravefenBookProgress
{
	public string slug;
	public float progress;
}

/// <summary>
/// A book slug paired with its duration, used for the most and least used books.
/// </summary>
[System.Serializable]
public class BravefenBookTime
{
	public string slug;
	public float time;

	public BravefenBookTime(string slug, float time)
	{
		this.slug = slug;
		this.time = time;
	}
}

/// <summary>
/// Summary built by WaitForRequest_BooksCXProgress_UWR: totals cover only books with a progress
/// entry.
/// </summary>
[System.Serializable]
public class BravefenProgressResult
{
	public BravefenBookProgress[] progressByBook;
	public BravefenBookTime mostUsedBookInfo;
	public BravefenBookTime leastUsedBookInfo;
	public float totalTimeInAllBooks;
	public int totalOptionsInAllBooks;
}

/// <summary>
/// Field names match the server's progress keys; bravefen_book_id is compared with
/// BravefenBookFromServer.id.
/// </summary>
[System.Serializable]
public class BravefenProgressFromServer
{
	public string bravefen_book_id;
	public float score;
	public float duration;
	public int completed_options;
}

[System.Serializable]
public class BravefenBookFromServer
{
	public string slug;
	public string id;
}

/// <summary>
/// Wraps the book list in a serializable class, giving one object with a books list.
/// </summary>
[System.Serializable]
public class BooksCX
{
	public System.Collections.Generic.List<BravefenBookFromServer> books;
}

public class ChildParentListRequest
{
	public string name;
	public int age;
	public string color;
}

public class ChildSchoolListRequest
{
	public string id;
	public string name;
	public int age;
	public string color;
	public string course_id;
}

public class ChildDeleteListRequest
{
	public string id;
}

/// <summary>
/// Pairs a child id with a coin count; the constructor takes them in that order.
/// </summary>
[System.Serializable]
public class CoinsChild
{
	public string id;
	public int coins;

	public CoinsChild(string i, int c)
	{
		id = i;
		coins = c;
	}
}

public class ChildName
{
	public string name;
}
