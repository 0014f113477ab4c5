// Stand-in for EncryptedPlayerPrefs: stores each int through PlayerPrefs with a keyed checksum, so a
// hand-edited value does not pass and reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    const string salt = "games-collection";

    static string Checksum(string key, string value)
    {
        return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(salt + key + value)));
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, value + ":" + Checksum(key, value.ToString()));
    }

    public static int GetInt(string key, int defaultValue)
    {
        string[] stored = PlayerPrefs.GetString(key).Split(':');
        int value;
        if (stored.Length == 2 && stored[1] == Checksum(key, stored[0]) && int.TryParse(stored[0], out value)) return value;
        return defaultValue;
    }
}
