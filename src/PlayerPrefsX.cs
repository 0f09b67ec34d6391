/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Each Set method joins the
 * values with a separator ('|' for bool, int and float; newline or a caller-given char for
 * strings). Each Get method splits the stored string and converts every piece back. Setters return
 * false for an empty array or when PlayerPrefs.SetString throws. Getters return an empty array for
 * a missing key, and the default overloads instead build defaultSize copies of defaultValue.
 * GetVector3 builds on the float-array pair, and the int getter with defaults can rewrite the
 * stored value.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX {
	/// <summary>
	/// Split uses only the first character of each separator, so these must stay single characters.
	/// </summary>
	private const string BOOL_SEPARATOR = "|";
	private const string INT_SEPARATOR = "|";
	private const string FLOAT_SEPARATOR = "|";
	private const string STRING_SEPARATOR = "\n";

	#region Vector3

	public static bool SetVector3(string key, Vector3 vector) {
		// Stored as a three-element float array under the same key.
		return PlayerPrefsX.SetFloatArray(key, new float[3] { vector.x, vector.y, vector.z });
	}

	public static Vector3 GetVector3(string key) {
		float[] floatArray = PlayerPrefsX.GetFloatArray(key);
		// A missing key gives an empty array and so Vector3.zero; any elements beyond the third
		// are ignored.
		if (floatArray.Length < 3) {
			return Vector3.zero;
		}
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	#endregion

	#region bool[]

	public static bool SetBoolArray(string key, params bool[] boolArray) {
		// An empty array writes nothing and returns false, leaving any earlier value under key in
		// place.
		if (boolArray.Length == 0) {
			return false;
		}
		StringBuilder buffer = new StringBuilder();
		// Every element but the last gets a trailing separator, and the last is appended alone, so
		// {true, false} is stored as "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++) {
			buffer.Append(boolArray[i]).Append(BOOL_SEPARATOR);
		}
		buffer.Append(boolArray[boolArray.Length - 1]);

		try {
			PlayerPrefs.SetString(key, buffer.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}
	
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split(BOOL_SEPARATOR[0]);
			bool[] boolArray = new bool[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				// Convert.ToBoolean accepts "True" or "False" in any case and throws
				// FormatException on any other piece.
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}
			return boolArray;
		}
		return new bool[0];
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			// A stored array is returned whatever its length; defaultSize applies only when the
			// key is absent.
			return PlayerPrefsX.GetBoolArray(key);
		}
		bool[] defaultBoolArray = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			defaultBoolArray[i] = defaultValue;
		}
		return defaultBoolArray;
	}

	#endregion

	#region int[]

	public static bool SetIntArray(string key, params int[] intArray) {
		
		if (intArray.Length == 0) {
			return false;
		}
		StringBuilder buffer = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++) {
			buffer.Append(intArray[i]).Append(INT_SEPARATOR);
		}
		buffer.Append(intArray[intArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, buffer.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split(INT_SEPARATOR[0]);
			
			int[] intArray = new int[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				// Convert.ToInt32 throws FormatException on a piece that isn't an integer.
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}
			return intArray;
		}
		return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		
		if (PlayerPrefs.HasKey(key)) {
			int iSize = PlayerPrefsX.GetIntArray(key).Length;
			int[] storedArray = PlayerPrefsX.GetIntArray(key);
			// A shorter stored array is padded with defaultValue and written back. For example,
			// stored [4,7] with defaultSize 4 and defaultValue 0 becomes [4,7,0,0]. A longer array
			// is returned untruncated.
			if (iSize < defaultSize)
			{
				int[] paddedArray = new int[defaultSize];
				for (int i = 0; i < defaultSize; i++)
				{
					if (i < iSize)
					{
						paddedArray[i] = storedArray[i];

					}
					else
					{
						paddedArray[i] = defaultValue;
					}
				}
				PlayerPrefsX.SetIntArray(key, paddedArray);
			}
			// Reads again, so the result reflects the padded value just saved.
			return PlayerPrefsX.GetIntArray(key);
		}
		int[] defaultIntArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			defaultIntArray[i] = defaultValue;
		}
		return defaultIntArray;
	}
	
	#endregion

	#region float[]
	
	public static bool SetFloatArray(string key, params float[] floatArray) {
		if (floatArray.Length == 0) {
			return false;
		}
		StringBuilder buffer = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++) {
			// Append formats floats with the current culture and Convert.ToSingle parses with it,
			// so stored values read back correctly only under a culture with the same decimal
			// separator.
			buffer.Append(floatArray[i]).Append(FLOAT_SEPARATOR);
		}
		buffer.Append(floatArray[floatArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, buffer.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split(FLOAT_SEPARATOR[0]);
			
			float[] floatArray = new float[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}
			return floatArray;
		}
		return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefsX.GetFloatArray(key);
		}
		float[] defaultFloatArray = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			defaultFloatArray[i] = defaultValue;
		}
		return defaultFloatArray;
	}
	
	#endregion

	#region string[]

	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) {
			return false;
		}
		try {
			// An element that contains the separator comes back as extra elements when the value
			// is split on read.
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		} catch (Exception) {
			return false;
		}
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		// Delegates with newline as the separator.
		if (!PlayerPrefsX.SetStringArray(key, STRING_SEPARATOR[0], stringArray)) {
			return false;
		}
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(STRING_SEPARATOR[0]);
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			// As in the bool and float overloads, a stored value is returned whatever its length.
			return PlayerPrefs.GetString(key).Split(separator);
		}
		string[] defaultStringArray = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			defaultStringArray[i] = defaultValue;
		}
		return defaultStringArray;
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return PlayerPrefsX.GetStringArray(key, STRING_SEPARATOR[0], defaultValue, defaultSize);
	}

	#endregion
}
