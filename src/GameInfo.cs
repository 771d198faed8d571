using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs: "stage", "gem", "key", "item1" to "item3",
/// "bestscore{n}", "stagereward", "character".
/// </summary>
public class GameInfo {
    public int GetValue_Int(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void SetValue_Int(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
