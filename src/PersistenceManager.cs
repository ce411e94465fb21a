using UnityEngine;

/// <summary>
/// Flags kept in PlayerPrefs as ints (1 true, 0 false); a key never saved reads false.
/// The Exec flags (e.g. "HomeCollectionFirstTime", marked persistently by
/// MainButtonHomeCollection) are kept the same way.
/// </summary>
public static class PersistenceManager
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SaveBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetExecBool(string key)
	{
		return GetBool(key);
	}

	public static void SaveExecBool(string key, bool value)
	{
		SaveBool(key, value);
	}
}
