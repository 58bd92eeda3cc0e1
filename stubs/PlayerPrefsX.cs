// Stand-in for PlayerPrefsX (the PlayerPrefs extension script): booleans kept in PlayerPrefs as
// the ints 1 and 0.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
