/*
 * A settings asset for localization, holding sheet titles and default-language options, plus a
 * lookup from a language code string to LanguageCode.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizationSettings : ScriptableObject
{
	public string[] sheetTitles;
	public bool useSystemLanguagePerDefault = true;
	public string defaultLangCode = "EN";
    public static LanguageCode GetLanguageEnum(string langCode)
    {
	    // Matching is case-insensitive on input, so "fr" matches a member named FR; an unknown
	    // code logs an error and falls back to EN.
	    langCode = langCode.ToUpper();
        foreach (LanguageCode le in Enum.GetValues(typeof(LanguageCode)))
        {
            if (le.ToString() + string.Empty == langCode)
            {
                return le;
            }
        }
        Debug.LogError("ERORR: There is no language: [" + langCode + "]");
        return LanguageCode.EN;
    }
}
