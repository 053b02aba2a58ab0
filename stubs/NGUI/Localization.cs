// Stand-in for NGUI 2.x's Localization: reads Resources/<language>.txt (Resources.Load(language) as
// a TextAsset), one `key = value` a line (`\n` in a value is a line break; lines without `=` are
// skipped), and answers a key with its text, or with the key itself when it has no text for it.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "English";

	Dictionary<string, string> mDictionary;

	/// <summary>
	/// The Localization in the scene, or a new one on a new GameObject when there is none.
	/// </summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null) mInstance = new GameObject("Localization").AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	public string Get(string key)
	{
		if (mDictionary == null) Load(startingLanguage);
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	public static string Localize(string key)
	{
		return instance.Get(key);
	}

	void Load(string language)
	{
		mDictionary = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(language) as TextAsset;
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length == 0) continue;
			mDictionary[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}
}
