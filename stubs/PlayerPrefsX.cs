// Stand-in for the PlayerPrefsX helper (outside code): float arrays kept in PlayerPrefs as one string.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetFloatArray(string key, float[] floatArray)
	{
		PlayerPrefs.SetString(key, string.Join("|", floatArray.Select(f => f.ToString("R", CultureInfo.InvariantCulture))));
	}

	/// <summary>An absent key gives an empty array.</summary>
	public static float[] GetFloatArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		return stored == "" ? new float[0] : stored.Split('|').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}
}
