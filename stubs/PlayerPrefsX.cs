// Stand-in for the community script PlayerPrefsX: only the member this project calls (GetColor). Not the script.
using System.Globalization;
using UnityEngine;

/// <summary>Colours kept in PlayerPrefs as the string "r,g,b,a" (invariant culture, components 0..1).</summary>
public static class PlayerPrefsX
{
    /// <summary>The colour stored under key, or defaultValue when the key is absent or not four numbers.</summary>
    public static Color GetColor(string key, Color defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;

        string[] parts = PlayerPrefs.GetString(key).Split(',');
        if (parts.Length != 4) return defaultValue;

        float[] c = new float[4];
        for (int i = 0; i < 4; i++)
        {
            if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out c[i])) return defaultValue;
        }
        return new Color(c[0], c[1], c[2], c[3]);
    }
}
