// Stand-in for the EncryptedPlayerPrefs script (PlayerPrefs values stored encoded with a check value).
// SetInt keeps the value Base64-encoded under the key and a SHA-256 check of key and value under
// key + "_check"; GetInt gives the default when the key is missing or the pair does not match (tampered).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	const string CHECK_SUFFIX = "_check";
	const string SALT = "EncryptedPlayerPrefs";

	public static void SetInt(string key, int value)
	{
		string strValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(value.ToString(CultureInfo.InvariantCulture)));
		PlayerPrefs.SetString(key, strValue);
		PlayerPrefs.SetString(key + CHECK_SUFFIX, Check(key, strValue));
	}

	public static int GetInt(string key, int defaultValue)
	{
		if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + CHECK_SUFFIX))
			return defaultValue;

		string strValue = PlayerPrefs.GetString(key);
		if (PlayerPrefs.GetString(key + CHECK_SUFFIX) != Check(key, strValue))
			return defaultValue;

		try
		{
			return int.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(strValue)), CultureInfo.InvariantCulture);
		}
		catch (FormatException)
		{
			return defaultValue;
		}
	}

	static string Check(string key, string strValue)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(SALT + "|" + key + "|" + strValue)));
	}
}
