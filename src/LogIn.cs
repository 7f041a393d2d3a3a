using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class LogIn : MonoBehaviour
{

    public static LogIn Instance { get; private set; }
    // The cloud keeps the player's prefs as UTF-8 lines "<type>:<key>=<value>", the type i (int),
    // f (float) or s (string), e.g. "f:MouseSensevity=2.5".
    public void LoadAllPlayerPrefs(byte[] allItems)
    {
        foreach (string line in System.Text.Encoding.UTF8.GetString(allItems).Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq < 0) continue;
            string key = line.Substring(2, eq - 2), value = line.Substring(eq + 1);
            if (line[0] == 'i') PlayerPrefs.SetInt(key, int.Parse(value, CultureInfo.InvariantCulture));
            else if (line[0] == 'f') PlayerPrefs.SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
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
