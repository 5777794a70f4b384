/*
 * Sends HTTP requests for a Unity client through a lazily created singleton component and routes
 * JSON replies to typed callbacks. The Get, Put, Post and Delete overloads all funnel into
 * SendRequest. SendRequest first tries an LZMA-compressed local cache file when the device reports
 * no internet, then builds a query string or a WWWForm and calls request. request starts a WWW
 * download, runs WaitForRequest as a coroutine and records the call in requestDic under its full
 * URL. WaitForRequest consumes that entry and hands the body to ProcessReceivedBody, while
 * CheckRequest ages pending entries and drops the ones that reach TIME_OUT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DorvaRo;
using global::BestHTTP;
using JsonFx.Json;
using static Services;
using UnityEngine;

public class DefaultServerConnection : MonoBehaviour
{
	public delegate void ApiErrorCallback(ErrorVO vo);

	public delegate void ConnectErrorCallback(string error);

	public delegate void ConnectSuccessCallback(object vo);

	public delegate void JsonReaderErrorHandler(string s);

	public delegate void ShowRetryDialogHandler(ConfirmationVO vo);

	public delegate void ShowScreenLoadingHandler(bool flag, bool alphaBlack = true);

	/// <summary>
	/// Measured in CheckRequest ticks rather than seconds: each CheckRequest call adds 2 to an
	/// entry's count, so an entry is dropped on its 15th call (2, 4, … 30).
	/// </summary>
	protected const int TIME_OUT = 30;

	public ConnectSuccessCallback connectSuccessCallBack;

	public ConnectErrorCallback connectErrorCallBack;

	public ApiErrorCallback apiErrorCallBack;

	public ShowScreenLoadingHandler showScreenLoading;

	public ShowRetryDialogHandler showRetryDialog;

	public JsonReaderErrorHandler jsonReaderError;

	private static DefaultServerConnection _instance;

	/// <summary>
	/// Pending requests keyed by URL. An entry is removed when WaitForRequest or
	/// DownloadWithBestHttp handles the reply, or when CheckRequest times it out. A reply whose key
	/// is already gone is ignored.
	/// </summary>
	protected Dictionary<string, RequestRetryVO> requestDic = new Dictionary<string, RequestRetryVO>();

	protected UnicodeEncoding unicodeEncoding = new UnicodeEncoding();


	public int _Bytesoffset = 11;

	/// <summary>
	/// Serialises reads of cache files in the offline branch of SendRequest.
	/// </summary>
	public static object lockObj = new object();

	/// <summary>
	/// Unity's overloaded null check also treats a destroyed component as null, so a fresh
	/// GameObject and component are created in that case too.
	/// </summary>
	public static DefaultServerConnection instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("DefaultServerConnection");
				_instance = gameObject.AddComponent<DefaultServerConnection>();
			}
			return _instance;
		}
	}

	public DefaultServerConnection()
	{
		new Dictionary<string, long>();
		new Dictionary<string, int>();
		new Dictionary<string, double>();
		new DoubleConverter().GetType();
		new Int32Converter().GetType();
		new Int64Converter().GetType();
		new StringConverter().GetType();
		new DecimalConverter().GetType();
		new Int16Converter().GetType();
		new SingleConverter().GetType();
	}

	public void Get<T>(string url, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, null, DRequestMethodType.GET, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Get<T>(string url, IDictionary<string, IDictionary<string, string>> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, AggregateDic(dic), DRequestMethodType.GET, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Get<T>(string url, IDictionary<string, string> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, dic, DRequestMethodType.GET, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Put<T>(string url, IDictionary<string, IDictionary<string, string>> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, AggregateDic(dic), DRequestMethodType.PUT, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Put<T>(string url, IDictionary<string, string> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, dic, DRequestMethodType.PUT, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Put<T>(string url, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, null, DRequestMethodType.PUT, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Post<T>(string url, IDictionary<string, IDictionary<string, string>> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, AggregateDic(dic), DRequestMethodType.POST, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Post<T>(string url, IDictionary<string, string> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, dic, DRequestMethodType.POST, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Delete<T>(string url, IDictionary<string, IDictionary<string, string>> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, AggregateDic(dic), DRequestMethodType.DELETE, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Delete<T>(string url, IDictionary<string, string> dic, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, dic, DRequestMethodType.DELETE, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void Delete<T>(string url, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, null, DRequestMethodType.DELETE, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	public void SendRequestSringToDic<T>(string url, IDictionary<string, IDictionary<string, string>> dic = null, DRequestMethodType method = DRequestMethodType.GET, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		SendRequest(url, AggregateDic(dic), method, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	/// <summary>
	/// Entry point for every verb. GET values go into a query string, and the other verbs go into a
	/// form posted to the same URL.
	/// </summary>
	public virtual void SendRequest<T>(string url, IDictionary<string, string> dic = null, DRequestMethodType method = DRequestMethodType.GET, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		try
		{
			// The offline cache lookup sits inside a try whose catch is empty. Any failure here,
			// such as a bad path or a decompression error, falls through to the normal network
			// path.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				// The cache key is the last two path segments. For "api/user/info.js" the last '/'
				// is at 8 and the previous one at 3, giving "user/info.js", then "user_info" after
				// the replacements. With only one slash, as in "info/data.js", the inner search
				// returns -1, so the whole string is kept.
				string cacheKey = url.Substring(Mathf.Clamp(url.LastIndexOf('/', url.LastIndexOf('/') - 1) + 1, 0, url.Length));
				string cacheFilePath = SysDef.LOCAL_JS_CACHE + cacheKey.Replace(".js", string.Empty).Replace("/", "_");
				if (File.Exists(cacheFilePath))
				{
					string body = string.Empty;
					lock (lockObj)
					{
						byte[] bytesSrc = File.ReadAllBytes(cacheFilePath);
						byte[] bytesDst = null;
						lzma.decompressBuffer(bytesSrc, ref bytesDst);
						body = Horizon.Encoding.GetString(bytesDst);
					}
					// Cached bodies are never treated as encrypted and carry no query URL for
					// error logging.
					ProcessReceivedBody(body, false, completeCallBack, errorCallBack);
					return;
				}
			}
		}
		catch (Exception)
		{
		}
		// Reached when the device is online, or when it is offline with no usable cache file. An
		// unreachable network ends the call with a notification, and no callback fires.
		if (!PublicService.IsNetWorkReachable())
		{
			App.Notifier.SendNotification("OpenNetErrorViewAction");
			return;
		}
		// A missing parameter set becomes empty, so GET still gets the tick suffix and POST still
		// sends a form.
		if (dic == null)
		{
			dic = new Dictionary<string, string>();
		}
		switch (method)
		{
		case DRequestMethodType.GET:
		{
			string queryString = string.Empty;
			// Only values are URL-escaped; keys go in verbatim. For {a:"x y"} the query becomes
			// "a=x%20y&" followed by the tick count.
			foreach (KeyValuePair<string, string> item in dic)
			{
				queryString = queryString + item.Key + "=" + WWW.EscapeURL(item.Value) + "&";
			}
			// The tick suffix makes each GET URL distinct, which also gives each GET its own
			// requestDic key.
			queryString += DateTime.Now.Ticks;
			request(url, queryString, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
			break;
		}
		case DRequestMethodType.POST:
			request(url, ConvertDicToForm(dic), completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
			break;
		// WWW sends any form as POST, so PUT and DELETE are expressed through the "_method" form
		// field added by ConvertDicToForm.
		case DRequestMethodType.PUT:
			request(url, ConvertDicToForm(dic, "PUT"), completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
			break;
		case DRequestMethodType.DELETE:
			request(url, ConvertDicToForm(dic, "DELETE"), completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
			break;
		}
	}

	/// <summary>
	/// Flattens one level of nesting into bracket keys: {"user": {"name": "a"}} becomes
	/// {"user[name]": "a"}. dic must not be null, because it is enumerated directly.
	/// </summary>
	private IDictionary<string, string> AggregateDic(IDictionary<string, IDictionary<string, string>> dic)
	{
		IDictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (KeyValuePair<string, IDictionary<string, string>> item in dic)
		{
			foreach (KeyValuePair<string, string> item2 in item.Value)
			{
				dictionary.Add(string.Format("{0}[{1}]", item.Key, item2.Key), item2.Value);
			}
		}
		return dictionary;
	}

	private static Regex ResultSuccessFalseRegex = new Regex("\"result\":\\{\"success\":false");

	private static Regex ResultSuccessTrueRegex = new Regex("\"result\":\\{\"success\":true");

	private static Regex ResultSuccessActivatedRegex = new Regex("\"result\":\\{\"success\":\"alreadyactivated");

	/// <summary>
	/// These patterns match exact text with no whitespace allowed. A body containing "result": {
	/// with a space does not match ResultRegex, so ProcessReceivedBody treats it as a success.
	/// </summary>
	private static Regex ResultRegex = new Regex("\"result\":\\{");

	/// <summary>
	/// A non-null method adds a "_method" field after the caller's fields.
	/// </summary>
	private WWWForm ConvertDicToForm(IDictionary<string, string> dic, string method = null)
	{
		WWWForm wWWForm = new WWWForm();
		foreach (KeyValuePair<string, string> item in dic)
		{
			wWWForm.AddField(item.Key, item.Value);
		}
		if (method != null)
		{
			wWWForm.AddField("_method", method);
		}
		return wWWForm;
	}

	private void request<T>(string url, WWWForm form, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		request(url, form, null, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	private void request<T>(string url, string query_string, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		request(url, null, query_string, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
	}

	/// <summary>
	/// Exactly one of form and query_string is expected. The GET path passes a query string and the
	/// other verbs pass a form.
	/// </summary>
	private void request<T>(string url, WWWForm form, string query_string, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		string fullUrl = url;
		if (query_string != null)
		{
			fullUrl = url + "?" + query_string;
		}
		// Relative URLs are prefixed with ApplicationVO.apiServer. Anything starting with "http",
		// including "https", is used as given.
		fullUrl = ((!fullUrl.StartsWith("http")) ? (ApplicationVO.apiServer + fullUrl) : fullUrl);
		WWW www;
		if (form == null)
		{
			www = new WWW(fullUrl);
		}
		else
		{
			www = new WWW(fullUrl, form.data);
		}
		StartCoroutine(WaitForRequest(www, url, form, query_string, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag));
		RequestRetryVO requestRetryVO = new RequestRetryVO();
		requestRetryVO.retryFlag = retryFlag;
		// The stored callback reissues the identical request, keeping the same query string and
		// tick value.
		requestRetryVO.callBack = delegate
		{
			request(url, form, query_string, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag);
		};
		// If the same full URL is already pending, the first entry stays. Whichever coroutine
		// finishes first removes the key, and the other one's reply is then ignored.
		if (!requestDic.ContainsKey(fullUrl))
		{
			requestDic.Add(fullUrl, requestRetryVO);
		}
		// Without screenLoadingBlackFlag the overlay is shown with alphaBlack false; otherwise the
		// delegate's default of true applies.
		if (screenLoadingFlag && showScreenLoading != null)
		{
			if (!screenLoadingBlackFlag)
			{
				showScreenLoading(true, false);
			}
			else
			{
				showScreenLoading(true);
			}
		}
	}

	/// <summary>
	/// The www parameter and the retry and loading flags are accepted but not read. The request
	/// goes to url plus "?" plus query_string with no apiServer prefix, even when query_string is
	/// null.
	/// </summary>
	public void DownloadWithBestHttp<T>(WWW www, string url, WWWForm form, string query_string, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		string url_with_query_string = url + "?" + query_string;
		T vo = default(T);
		// vo stays default(T), null for reference types, and is what the failure states pass to
		// completeCallBack.
		HTTPRequest hTTPRequest = new HTTPRequest(new Uri(url_with_query_string), delegate(HTTPRequest req, HTTPResponse resp)
		{
			switch (req.State)
			{
			case HTTPRequestStates.Finished:
				if (resp.IsSuccess)
				{
					// A reply is processed only if requestDic holds this exact unprefixed key.
					// Otherwise no callback fires at all.
					if (requestDic.ContainsKey(url_with_query_string))
					{
						requestDic.Remove(url_with_query_string);
						string dataAsText = resp.DataAsText;
						byte[] data = resp.Data;
						byte[] bytesDst = new byte[1];
						lzma.compressBuffer(data, ref bytesDst);
						if (!Directory.Exists(SysDef.LOCAL_JS_CACHE))
						{
							Directory.CreateDirectory(SysDef.LOCAL_JS_CACHE);
						}
						string cacheKey = url.Substring(Mathf.Clamp(url.LastIndexOf('/', url.LastIndexOf('/') - 1) + 1, 0, url.Length));
						string cacheFilePath = SysDef.LOCAL_JS_CACHE + cacheKey.Replace(".js", string.Empty).Replace("/", "_");
						if (File.Exists(cacheFilePath))
						{
							DateTime d = File.GetLastWriteTime(cacheFilePath);
							if ((DateTime.Now - d).TotalMinutes > 60.0)
							{
								new ClientCacheFileInfo
								{
									bytes = bytesDst,
									filePath = cacheFilePath
								};
							}
						}
						else
						{
							string[] files = Directory.GetFiles(SysDef.LOCAL_JS_CACHE);
							if (files.Length <= 15)
							{
								new ClientCacheFileInfo
								{
									bytes = bytesDst,
									filePath = cacheFilePath
								};
							}
						}
						ProcessReceivedBody(dataAsText, false, completeCallBack, errorCallBack, url_with_query_string);
					}
				}
				else
				{
					// A non-success status is only logged; neither completeCallBack nor
					// errorCallBack is invoked.
					Debug.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", resp.StatusCode, resp.Message, resp.DataAsText));
				}
				break;
			// Error, Aborted and both timeout states call completeCallBack with default(T), so
			// callers must handle a default result. errorCallBack is not used on these paths.
			case HTTPRequestStates.Error:
				if (completeCallBack != null)
				{
					completeCallBack(vo);
				}
				Debug.LogError("Request Finished with Error! " + ((req.Exception != null) ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
				break;
			case HTTPRequestStates.Aborted:
				if (completeCallBack != null)
				{
					completeCallBack(vo);
				}
				Debug.LogWarning("Request Aborted!");
				break;
			case HTTPRequestStates.ConnectionTimedOut:
				if (completeCallBack != null)
				{
					completeCallBack(vo);
				}
				Debug.LogError("Connection Timed Out!");
				break;
			case HTTPRequestStates.TimedOut:
				if (completeCallBack != null)
				{
					completeCallBack(vo);
				}
				Debug.LogError("Processing the request Timed Out!");
				break;
			}
		});
		hTTPRequest.Send();
	}

	private IEnumerator WaitForRequest<T>(WWW www, string url, WWWForm form, string query_string, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true)
	{
		yield return www;
		// The overlay is hidden once the download completes, before the requestDic check, so it
		// also hides for replies that are then ignored.
		if (screenLoadingFlag && showScreenLoading != null)
		{
			showScreenLoading(false, true);
		}
		string url_with_query_string = www.url;
		// A missing key means CheckRequest already timed this request out or another reply claimed
		// it, and the reply is dropped silently.
		if (requestDic.ContainsKey(url_with_query_string))
		{
			requestDic.Remove(url_with_query_string);
			if (www.error == null)
			{
				string body = www.text;
				// The presence of this response header alone selects the should_decrypt path in
				// ProcessReceivedBody.
				if (www.responseHeaders.ContainsKey("CONTENT_C_ENCONDING"))
				{
					ProcessReceivedBody(body, true, completeCallBack, errorCallBack, url_with_query_string);
				}
				else
				{
					ProcessReceivedBody(body, false, completeCallBack, errorCallBack, url_with_query_string);
				}
				body = null;
			}
			else
			{
				Debug.LogError("WWW.Error :" + url_with_query_string + ", " + www.error);
				if (retryFlag)
				{
					yield return null;
					// The single retry sends the same form and query and passes retryFlag false,
					// so a failed retry is not retried again.
					request(url, form, query_string, completeCallBack, errorCallBack, screenLoadingFlag, false, screenLoadingBlackFlag);
				}
				else if (errorCallBack != null)
				{
					// Without a retry, the transport error text becomes the single entry of an
					// ErrorVO's errors array.
					errorCallBack(new ErrorVO { result = new ErrorVO.ErrorResult { errors = new string[] { www.error } } });
				}
			}
		}
		www = null;
	}

	/// <summary>
	/// With the "ERRORS" header present, showRetryDialog is invoked without a null check and must
	/// be set. Otherwise the same confirmation is shown only if a handler exists.
	/// </summary>
	private void Retry<T>(WWW www, string url, WWWForm form, string query_string, Action<T> completeCallBack, ErrorCallBack errorCallBack, bool screenLoadingFlag, bool retryFlag, bool screenLoadingBlackFlag)
	{
		if (retryFlag)
		{
			if (www.responseHeaders.ContainsKey("ERRORS"))
			{
				ConfirmationVO vo = new ConfirmationVO("dummy", string.Empty, string.Empty, true, ConfirmationVO.CONFIRM_BIT, string.Empty);
				showRetryDialog(vo);
				return;
			}
			ConfirmationVO vo2 = new ConfirmationVO("dummy", string.Empty, string.Empty, true, ConfirmationVO.CONFIRM_BIT, string.Empty);
			if (showRetryDialog != null)
			{
				showRetryDialog(vo2);
			}
		}
	}

	/// <summary>
	/// The outcome depends only on regex matches. A body without "result":{, or with success true
	/// or "alreadyactivated", counts as success. A body with success false counts as error. Any
	/// other result, such as {"result":{"success":"x"}}, invokes nothing.
	/// </summary>
	protected void ProcessReceivedBody<T>(string body, bool should_decrypt = false, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, string queryUrl = null)
	{
		if (should_decrypt)
		{
			Debug.Log("Should decrypt!");
			string text = "dummy";
			Debug.Log("XXTea: " + text);
			body = text;
			text = null;
		}
		T val = default(T);
		ErrorVO errorVO = null;
		// The success branch runs only when completeCallBack is set. Without it, control falls to
		// the false check, which cannot match these bodies, so nothing is called.
		if (!ResultRegex.IsMatch(body) || ResultSuccessTrueRegex.IsMatch(body) || ResultSuccessActivatedRegex.IsMatch(body))
		{
			if (completeCallBack != null)
			{
				try
				{
					// On a parse failure, val stays default(T). Both success callbacks below still
					// run with that default value.
					val = JsonReader.Deserialize<T>(body);
				}
				catch (Exception ex)
				{
					if (ex.Message != null)
					{
						if (jsonReaderError != null)
						{
							jsonReaderError(body.ToString() + "\n\n" + ex.ToString());
						}
						Debug.LogError(body.ToString() + "\n" + queryUrl + "\n\n" + ex.ToString());
					}
					else
					{
						return;
					}
				}
				if (connectSuccessCallBack != null)
				{
					connectSuccessCallBack(val);
				}
				if (completeCallBack != null)
				{
					completeCallBack(val);
				}
				return;
			}
		}
		// connectSuccessCallBack, jsonReaderError and apiErrorCallBack are called here without
		// null checks, so they must be assigned before an error response arrives.
		if (ResultSuccessFalseRegex.IsMatch(body))
		{
			try
			{
				errorVO = JsonReader.Deserialize<ErrorVO>(body);
			}
			catch (Exception ex2)
			{
				jsonReaderError(body.ToString() + "\n\n" + ex2.ToString());
			}
			if (errorVO != null)
			{
				// The ErrorVO goes to connectSuccessCallBack first, then to apiErrorCallBack.
				// After that, and only if one was passed, it goes to errorCallBack.
				connectSuccessCallBack(errorVO);
				if (errorCallBack != null)
				{
					apiErrorCallBack(errorVO);
					errorCallBack(errorVO);
				}
				else
				{
					apiErrorCallBack(errorVO);
				}
			}
		}
	}

	private void ErrorReceiveData(WWW www)
	{
		connectErrorCallBack("dummy");
	}

	/// <summary>
	/// Callers are expected to invoke this periodically, since each call is one step towards
	/// TIME_OUT.
	/// </summary>
	public void CheckRequest()
	{
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, RequestRetryVO> item in requestDic)
		{
			// Setting a field on the stored entry does not change the dictionary itself, so this
			// is allowed during enumeration.
			requestDic[item.Key].count = requestDic[item.Key].count + 2;
			if (requestDic[item.Key].count < TIME_OUT)
			{
				continue;
			}
			// A retry dialog is shown only for requests made with retryFlag. Every timed-out entry
			// is removed either way.
			if (requestDic[item.Key].retryFlag)
			{
				ConfirmationVO vo = new ConfirmationVO("dummy", string.Empty, string.Empty, true, ConfirmationVO.CONFIRM_BIT, string.Empty);
				if (showRetryDialog != null)
				{
					showRetryDialog(vo);
				}
			}
			if (!list.Contains(item.Key))
			{
				list.Add(item.Key);
			}
		}
		// Removal is deferred to after the loop, because removing keys while enumerating
		// requestDic would throw.
		for (int i = 0; i < list.Count; i++)
		{
			requestDic.Remove(list[i]);
		}
		list.Clear();
	}
}
