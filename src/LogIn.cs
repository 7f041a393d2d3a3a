using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class LogIn : MonoBehaviour
{

    public static LogIn Instance { get; private set; }
    // The cloud keeps the player's prefs as UTF-8 lines "key=value"; whole numbers come back as
    // ints, other numbers as floats, the rest as strings.
    public void LoadAllPlayerPrefs(byte[] allItems)
    {
        foreach (string line in System.Text.Encoding.UTF8.GetString(allItems).Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq < 1) continue;
            string key = line.Substring(0, eq), value = line.Substring(eq + 1).TrimEnd('\r');
            int i;
            float f;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
            else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, value);
        }
        PlayerPrefs.Save();
    }
    // Saves which weapons of the lobby shop are selected, one pref per entry (e.g. "AK47ShopSelected").
    public IEnumerator SetActiveWeapoonUserData()
    {
        foreach (FieldInfo field in typeof(LobbyInventory).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            LobbyShopItem item = field.GetValue(null) as LobbyShopItem;
            if (item == null) continue;
            PlayerPrefs.SetInt(field.Name + "Selected", item.Selected ? 1 : 0);
        }
        PlayerPrefs.Save();
        yield break;
    }
    // The options kept in the player's prefs.
    public IEnumerator SetOptionsData()
    {
        PlayerPrefs.SetFloat("MouseSensevity", Options.MouseSensevity);
        PlayerPrefs.SetInt("SoundOn", Options.SoundOn ? 1 : 0);
        PlayerPrefs.Save();
        yield break;
    }

    void Awake()
    {
        Instance = this;
    }
}
