using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current language's strings and assets. The table of a language is the text asset
/// Languages/{CODE}: one "KEY=VALUE" entry a line, split at the first '=', where "\n" in VALUE is a
/// newline; blank lines and lines starting with '#' are skipped. The chosen language is kept in
/// PlayerPrefs; with nothing stored it is EN (LocalizationSettings.defaultLangCode).
/// </summary>
public static class Language
{
	const string STR_PREFS_KEY = "Language";

	static LanguageCode s_eCurrentLanguage = LanguageCode.N;
	static Dictionary<string, string> s_dicText = new Dictionary<string, string>();

	/// <summary>
	/// A key with no entry in the current language returns the key itself.
	/// </summary>
	public static string Get(string strKey)
	{
		LoadSavedLanguage();
		string strValue;
		if (null != strKey && s_dicText.TryGetValue(strKey, out strValue))
		{
			return strValue;
		}
		return strKey;
	}

	public static LanguageCode CurrentLanguage()
	{
		LoadSavedLanguage();
		return s_eCurrentLanguage;
	}

	/// <summary>
	/// Loads the language and keeps the choice. Callers refresh the fonts and the texts themselves
	/// (LocalizeManager.SetFont, ExText.SetLanguageText).
	/// </summary>
	public static void SwitchLanguage(LanguageCode eLanguage)
	{
		PlayerPrefs.SetString(STR_PREFS_KEY, eLanguage.ToString());
		LoadLanguage(eLanguage);
	}

	/// <summary>
	/// The asset of the current language, from Resources/Languages/{CODE}/.
	/// </summary>
	public static Object GetAsset(string strName)
	{
		return Resources.Load("Languages/" + CurrentLanguage().ToString() + "/" + strName);
	}

	static void LoadSavedLanguage()
	{
		if (LanguageCode.N != s_eCurrentLanguage)
		{
			return;
		}
		LoadLanguage(LocalizationSettings.GetLanguageEnum(PlayerPrefs.GetString(STR_PREFS_KEY, "EN")));
	}

	static void LoadLanguage(LanguageCode eLanguage)
	{
		s_eCurrentLanguage = eLanguage;
		s_dicText.Clear();

		// A language without a table leaves every key showing as itself.
		TextAsset data = (TextAsset)Resources.Load("Languages/" + eLanguage.ToString());
		if (null == data)
		{
			return;
		}

		foreach (string strLine in data.text.Split('\n'))
		{
			string strEntry = strLine.TrimEnd('\r');
			if (0 == strEntry.Trim().Length || strEntry.StartsWith("#"))
			{
				continue;
			}
			int iSplit = strEntry.IndexOf('=');
			if (0 > iSplit)
			{
				continue;
			}
			s_dicText[strEntry.Substring(0, iSplit).Trim()] = strEntry.Substring(iSplit + 1).Replace("\\n", "\n");
		}
	}
}
