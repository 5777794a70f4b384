using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The client's log, written through the engine's console.
/// </summary>
public class DebugHelper
{
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}
}

/// <summary>
/// The UI strings: the device names a language file (DataLocalStrVO JSON, one table per language)
/// and the system language picks the table. A key without text answers the key itself.
/// </summary>
public class DataStr
{
	private static Dictionary<string, string> _table;

	public static bool IsInitialized()
	{
		if (_table == null) {
			string path = Services.PublicService.GetLanguageFile();
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return false;
			DataLocalStrVO vo = JsonFx.Json.JsonReader.Deserialize<DataLocalStrVO>(File.ReadAllText(path));
			string language = Services.PublicService.GetSystemLanguage();
			if (vo == null || vo.root == null || language == null || !vo.root.TryGetValue(language, out _table))
				return false;
		}
		return true;
	}

	public static string getString(string key, params string[] replacement)
	{
		string text;
		if (!IsInitialized() || !_table.TryGetValue(key, out text))
			text = key;
		return replacement == null || replacement.Length == 0 ? text : string.Format(text, replacement);
	}

	public static string getLocalString(string key, params string[] replacement)
	{
		return getString(key, replacement);
	}
}

namespace Horizon
{
	public class Coroutines
	{
		/// <summary>
		/// Runs the routine on the Main behaviour; null before Main is there.
		/// </summary>
		public static UnityEngine.Coroutine Run(IEnumerator routine)
		{
			return App.Instance == null ? null : App.Instance.StartCoroutine(routine);
		}
	}
}

/// <summary>
/// Flags of the popups the device raises, and the objects hidden while saving power.
/// </summary>
public class GALVETIXViewManager
{
	private static GALVETIXViewManager _instance = new GALVETIXViewManager();
	public static GALVETIXViewManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// A locked screen stays where it is instead of following the head.
	/// </summary>
	public bool IsLock { get; private set; }

	public void LockView()
	{
		IsLock = true;
	}

	public void UnlockView()
	{
		IsLock = false;
	}

	public bool IsPopViewFireware { get; set; }
	public bool IsPopViewJoystick { get; set; }
	public List<UnityEngine.GameObject> _hideObjects = new List<UnityEngine.GameObject>();
}
