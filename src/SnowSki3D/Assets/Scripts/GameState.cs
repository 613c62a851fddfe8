/*
 * Wraps PlayerPrefs for int and string keys. On first access it loads a Profile from two keys.
 * Save writes that profile back and then calls PlayerPrefs.Save to write all pending changes.
 */
using UnityEngine;

public static class GameState
{
	public const string CoinCountKey = "coin_count";

	private static Profile m_persistentProfile;

	public static Profile PersistentProfile
	{
		get
		{
			if (m_persistentProfile == null)
			{
				m_persistentProfile = new Profile();
				m_persistentProfile.SharedUUID = PlayerPrefs.GetString("profile_shared_uuid");
				m_persistentProfile.m_modifications = PlayerPrefs.GetInt("profile_modifications");
			}
			return m_persistentProfile;
		}
	}

	/// <summary>
	/// A missing key gives 0, PlayerPrefs' default.
	/// </summary>
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void IncrementCoinCount(int count)
	{
		// This reads and then writes the total: with 40 coins, IncrementCoinCount(-10) stores 30.
		SetInt(CoinCountKey, GetInt(CoinCountKey) + count);
	}

	public static void Save()
	{
		PlayerPrefs.SetString("profile_shared_uuid", PersistentProfile.SharedUUID);
		PlayerPrefs.SetInt("profile_modifications", PersistentProfile.m_modifications);
		PlayerPrefs.Save();
	}
}
