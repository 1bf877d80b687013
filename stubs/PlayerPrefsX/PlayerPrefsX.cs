// Stand-in for PlayerPrefsX: int, float and bool arrays kept in PlayerPrefs as comma-separated
// strings; a missing key gives an empty array.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	static T[] Get<T>(string key, Func<string, T> parse)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new T[0] : s.Split(',').Select(parse).ToArray();
	}

	static void Set<T>(string key, T[] values) { PlayerPrefs.SetString(key, string.Join(",", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))); }

	public static int[] GetIntArray(string key) { return Get(key, s => int.Parse(s, CultureInfo.InvariantCulture)); }
	public static float[] GetFloatArray(string key) { return Get(key, s => float.Parse(s, CultureInfo.InvariantCulture)); }
	public static bool[] GetBoolArray(string key) { return Get(key, bool.Parse); }
	public static void SetIntArray(string key, int[] values) { Set(key, values); }
	public static void SetFloatArray(string key, float[] values) { Set(key, values); }
	public static void SetBoolArray(string key, bool[] values) { Set(key, values); }
}
