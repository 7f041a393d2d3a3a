/*
 * Coins and one shop entry per weapon live in static fields shared across scenes. PlayerAnimation
 * copies an entry's fire rate, reach and clip to PlayerControl when that weapon is held. Weapoon
 * builds each entry with a full reserve, AddAllAmmo restores that reserve for the guns, and
 * UpdatePlayerPrefs writes the cloud item list into PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LobbyInventory : MonoBehaviour
{
    public static int GoldCoins;
    public static int SilverCoins;
    public static int LevelSilverCoins;
    // Each weapon's entry: fire rate (least seconds between two shots), reach and clip.
    public static LobbyShopItem AK47Shop = Weapoon(0.1f, 60, 30);
    /// <summary>
    /// AmmoClips is a const and is inlined, so these initializers see 4 even though it is declared
    /// later. AK47 gets clip 30 and reserve 120.
    /// </summary>
    public static LobbyShopItem AKSUShop = Weapoon(0.09f, 50, 30);
    public static LobbyShopItem AK47ModShop = Weapoon(0.09f, 70, 40);
    public static LobbyShopItem M14Shop = Weapoon(0.25f, 80, 20);
    public static LobbyShopItem M14ModShop = Weapoon(0.2f, 90, 25);
    public static LobbyShopItem MP5Shop = Weapoon(0.08f, 50, 30);
    public static LobbyShopItem MP5ModShop = Weapoon(0.07f, 55, 40);
    public static LobbyShopItem SniperShop = Weapoon(1.5f, 150, 5);
    public static LobbyShopItem SWDShop = Weapoon(0.8f, 120, 10);
    public static LobbyShopItem ShotgunShop = Weapoon(0.9f, 25, 8);
    public static LobbyShopItem ShotgunBlokyShop = Weapoon(0.6f, 25, 8);
    public static LobbyShopItem UZIShop = Weapoon(0.06f, 40, 32);
    public static LobbyShopItem UZIModShop = Weapoon(0.05f, 45, 40);
    public static LobbyShopItem GlokShop = Weapoon(0.2f, 40, 17);
    public static LobbyShopItem BerettaShop = Weapoon(0.25f, 40, 15);
    public static LobbyShopItem DesertEagleShop = Weapoon(0.4f, 50, 7);
    /// <summary>
    /// Melee weapons have clip 0, so their reserve is 0.
    /// </summary>
    public static LobbyShopItem HatchetShop = Weapoon(0.7f, 3, 0);
    public static LobbyShopItem KnifeShop = Weapoon(0.5f, 3, 0);
    public static LobbyShopItem KatanaShop = Weapoon(0.6f, 3.5f, 0);
    public static LobbyShopItem KarambitShop = Weapoon(0.4f, 3, 0);
    public static LobbyShopItem BazookaShop = Weapoon(2f, 80, 1);
    /// <summary>
    /// The grenade entry is built directly: price 20, with clip and reserve left at 0.
    /// </summary>
    public static LobbyShopItem GrenadeShop = new LobbyShopItem { Price = 20, FireRate = 1f, Range = 30 };
    static LobbyShopItem Weapoon(float fireRate, float range, int clip)
    {
        return new LobbyShopItem { FireRate = fireRate, Range = range, MaxAmmo = clip, TotalAmmo = clip * AmmoClips };
    }
    // A full reserve is this many clips.
    const int AmmoClips = 4;
    public static void AddAllAmmo()
    {
        // Melee weapons and the grenade are left out; M14 returns to 20 × 4 = 80.
        foreach (LobbyShopItem weapoon in new[] { AK47Shop, AKSUShop, AK47ModShop, M14Shop, M14ModShop, MP5Shop, MP5ModShop, SniperShop, SWDShop, ShotgunShop, ShotgunBlokyShop, UZIShop, UZIModShop, GlokShop, BerettaShop, DesertEagleShop, BazookaShop })
            weapoon.TotalAmmo = weapoon.MaxAmmo * AmmoClips;
    }
    public List<ushort> TempNumItem;
    public List<ushort> TempQuantityOfItems;
    // The cloud inventory kept in the player's prefs: "Item<number>" holds its quantity.
    public void UpdatePlayerPrefs()
    {
        // Item 120 with quantity 3 becomes key "Item120" = 3. Save then flushes the prefs.
        for (int i = 0; i < TempNumItem.Count; i++)
            PlayerPrefs.SetInt("Item" + TempNumItem[i], TempQuantityOfItems[i]);
        PlayerPrefs.Save();
    }
}
