// Stands in for NGUI's localization: the Localization CSV from Resources and the UILocalize component.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILocalize : MonoBehaviour {
    public string key;

    void OnEnable() {
        Localize();
    }

    internal void Localize() {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
    }
}

public static class Localization {
    private static string[] languages;
    private static Dictionary<string, string[]> table;

    /// <summary>Unset, the saved "Language", else the first language; setting it saves it and re-applies every enabled UILocalize.</summary>
    public static string language {
        get {
            Load();
            return PlayerPrefs.GetString("Language", languages[0]);
        }
        set {
            PlayerPrefs.SetString("Language", value);
            foreach (UILocalize loc in Host.Behaviours().OfType<UILocalize>()) {
                if (loc.isActiveAndEnabled) loc.Localize();
            }
        }
    }

    /// <summary>The key's text in the current language, else in the first one, else the key itself.</summary>
    public static string Get(string key) {
        string[] row;
        if (!Load().TryGetValue(key, out row)) return key;
        int column = Array.IndexOf(languages, language) + 1;
        if (column > 0 && column < row.Length && row[column].Length > 0) return row[column];
        return row.Length > 1 ? row[1] : key;
    }

    // NGUI's CSV form: a KEY column, then a column per language named in the first row; quoted fields may hold commas.
    private static Dictionary<string, string[]> Load() {
        if (table != null) return table;
        TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        table = new Dictionary<string, string[]>();
        string[] lines = asset == null ? new[] { "KEY,English" } : asset.text.Split('\n');
        foreach (string line in lines) {
            if (line.Trim().Length == 0) continue;
            string[] row = Regex.Matches(line.TrimEnd('\r'), "(?<=^|,)(\"(?:[^\"]|\"\")*\"|[^,]*)")
                .Select(m => m.Value.StartsWith("\"") ? m.Value.Substring(1, m.Value.Length - 2).Replace("\"\"", "\"") : m.Value).ToArray();
            if (languages == null) languages = row.Skip(1).ToArray();
            else table[row[0]] = row;
        }
        return table;
    }
}
