/*
 * Stores strings in PlayerPrefs in escaped form and unescapes them on read. A missing key yields
 * an empty string.
 */
using UnityEngine;
using System;
public class PlayerPrefsEx  {
	public PlayerPrefsEx ()
    {

    }
    public static void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key, Uri.EscapeUriString(str));
    }
    public static string GetString(string key)
    {
        return Uri.UnescapeDataString(PlayerPrefs.GetString(key));
    }
}
