// Small working replacement for the PlayerPrefsX script: arrays kept as one PlayerPrefs string.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray(string key, string[] value) { PlayerPrefs.SetString(key, string.Join("\n", value)); }
	public static void SetIntArray(string key, int[] value) { PlayerPrefs.SetString(key, string.Join(",", value)); }

	/// <summary>The stored array; empty when none is stored.</summary>
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : Array.ConvertAll(s.Split(','), int.Parse);
	}
}
