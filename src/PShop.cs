using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game store: coins and the player's statistics. A purchase completes a frame after it
/// is asked for, then hands the item code to Shop.ByItemItself (0 ammo, 1 ten blocks, 3 grenade,
/// 4 two hundred blocks, 5 all ammo).
/// </summary>
public class PShop : MonoBehaviour
{

    public static PShop Instance { get; private set; }
    public void AddSilverCoins(int num)
    {
        LobbyInventory.SilverCoins += num;
        NewInventory.Instance.UpdateGoldSilverCoins();
    }
    /// <summary>The statistic of that type, kept in the player's prefs under the type's name, grows by value.</summary>
    public void AddToUserData(DataType type, int value)
    {
        PlayerPrefs.SetInt(type.ToString(), PlayerPrefs.GetInt(type.ToString()) + value);
    }
    public IEnumerator ByItemInGame(int price, ushort item)
    {
        return Buy(price, item, false);
    }
    public void ByItemInShopGoldInGame(int price, ushort item)
    {
        StartCoroutine(Buy(price, item, true));
    }

    IEnumerator Buy(int price, ushort item, bool gold)
    {
        yield return null;
        if ((gold ? LobbyInventory.GoldCoins : LobbyInventory.SilverCoins) < price)
        {
            GiveButtonBack(item);
            yield break;
        }
        if (gold)
            LobbyInventory.GoldCoins -= price;
        else LobbyInventory.SilverCoins -= price;
        NewInventory.Instance.UpdateGoldSilverCoins();
        Shop.Instance.ByItemItself(item);
    }

    /// <summary>Nothing was bought: the item's button can be pressed again, as ByItemItself does after a purchase.</summary>
    void GiveButtonBack(ushort item)
    {
        Shop shop = Shop.Instance;
        if (item == 5)
        {
            shop.SetActiveByAllAmmoButton();
            return;
        }
        GameObject button = item == 0 ? shop.PrimaryWeapoonAmmoButton
            : item == 1 ? shop.ByBlocksButton
            : item == 3 ? shop.GrenadeButton
            : shop.By200BlocksButton;
        button.GetComponent<Button>().interactable = true;
    }

    void Awake()
    {
        Instance = this;
    }
}
