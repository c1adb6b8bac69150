/*
 * Stores bools and ints in PlayerPrefs as strings, with a bool kept as 1 or 0. When encrypted is
 * set, both the key and the value are Base64 of their UTF-8 text, so a read must pass the same
 * flag as the write or it looks under a different key.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs wrapper; with encrypted, the key and the value are stored Base64-encoded.
/// </summary>
public static class EzPrefs
{
	public static bool GetBool(string key, bool defaultValue = false, bool encrypted = false)
	{
		return GetInt(key, defaultValue ? 1 : 0, encrypted) != 0;
	}

	public static void SetBool(string key, bool value, bool encrypted = false)
	{
		SetInt(key, value ? 1 : 0, encrypted);
	}

	public static int GetInt(string key, int defaultValue = 0, bool encrypted = false)
	{
		string value = PlayerPrefs.GetString(Encode(key, encrypted), null);
		// A missing key gives the default, and a stored value that is not an integer makes
		// int.Parse throw.
		return value == null ? defaultValue : int.Parse(encrypted ? Encoding.UTF8.GetString(Convert.FromBase64String(value)) : value);
	}

	public static void SetInt(string key, int value, bool encrypted = false)
	{
		PlayerPrefs.SetString(Encode(key, encrypted), Encode(value.ToString(), encrypted));
	}

	private static string Encode(string text, bool encrypted)
	{
		return encrypted ? Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) : text;
	}
}
