// Stand-in for the PlayerPrefsX array-prefs script: int arrays kept in PlayerPrefs as one
// comma-separated string per key.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>
	/// The stored array, or an empty one when the key holds nothing.
	/// </summary>
	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key, "");
		if (string.IsNullOrEmpty(stored))
		{
			return new int[0];
		}
		string[] parts = stored.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}
}
