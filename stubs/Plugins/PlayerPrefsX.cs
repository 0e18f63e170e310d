// Stand-in for the PlayerPrefsX helper: bool and int arrays kept in PlayerPrefs as comma-separated text.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) =>
        PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(',').Select(v => v == "1").ToArray() : Enumerable.Repeat(defaultValue, defaultSize).ToArray();

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize) =>
        PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(',').Select(int.Parse).ToArray() : Enumerable.Repeat(defaultValue, defaultSize).ToArray();

    public static void SetBoolArray(string key, bool[] values) => PlayerPrefs.SetString(key, string.Join(",", values.Select(v => v ? "1" : "0")));
    public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));
}
