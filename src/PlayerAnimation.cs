/*
 * Holds every hand-held object. Weapoons pairs each object with its shop entry and hand animation.
 * The weapon in the hands is the first listed whose object is active. Once an object has been
 * activated, ApplyParametersForSelectedWeapoon copies its entry to PlayerControl. The Show methods
 * leave the choice to NewInventory by item kind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimation : MonoBehaviour
{

    public static PlayerAnimation Instance { get; private set; }
    public string Animation;
    public GameObject RifleGO;
    public GameObject RifleModGO;
    public GameObject M14GO;
    public GameObject M14ModGO;
    public GameObject MP5GO;
    public GameObject MP5ModGO;
    public GameObject UZIGO;
    public GameObject UZIModGO;
    public GameObject PistolGO;
    public GameObject PistolGlokGO;
    public GameObject PistolDEGO;
    public GameObject ShotgunGO;
    public GameObject ShotgunBlokyGO;
    public GameObject SniperGO;
    public GameObject AKSUGO;
    public GameObject SWDGO;
    public GameObject Bazooka;
    public GameObject GrenadeGO;
    public GameObject EndGrenadeGO;
    public GameObject HatchetGO;
    public GameObject NewHatchetGO;
    public GameObject Katana;
    public GameObject KarambitGO;
    public GameObject ZombieHandsGO;
    public GameObject ZombieGob;
    public GameObject BlockBlue;
    public GameObject BlockRed;
    public GameObject EmptyHandGO;
    // Zombie hands and gob have no shop entry: these hold their fire rate and reach.
    private static readonly LobbyShopItem ZombieHandsParameters = new LobbyShopItem { FireRate = 0.5f, Range = 3 };
    private static readonly LobbyShopItem ZombieGobParameters = new LobbyShopItem { FireRate = 1f, Range = 30 };

    class Weapoon
    {
        public GameObject GO;
        public LobbyShopItem Shop;
        public string Animation;
    }
    static Weapoon NewWeapoon(GameObject go, LobbyShopItem shop, string animation)
    {
        return new Weapoon { GO = go, Shop = shop, Animation = animation };
    }
    // Every hand-held item (its number after it): its object in the hands, its shop entry, its hand animation.
    Weapoon[] Weapoons()
    {
        return new[] {
            NewWeapoon(Katana, LobbyInventory.KatanaShop, "Katana"), // 113
            NewWeapoon(UZIGO, LobbyInventory.UZIShop, "Pistol"), // 114
            NewWeapoon(PistolDEGO, LobbyInventory.DesertEagleShop, "Pistol"), // 115
            NewWeapoon(NewHatchetGO, LobbyInventory.HatchetShop, "Knife"), // 116
            NewWeapoon(ShotgunBlokyGO, LobbyInventory.ShotgunBlokyShop, "Shotgun"), // 117
            NewWeapoon(M14GO, LobbyInventory.M14Shop, "Rifle"), // 118
            NewWeapoon(PistolGlokGO, LobbyInventory.GlokShop, "Pistol"), // 119
            NewWeapoon(RifleGO, LobbyInventory.AK47Shop, "Rifle"), // 120
            NewWeapoon(PistolGO, LobbyInventory.BerettaShop, "Pistol"), // 121
            NewWeapoon(ShotgunGO, LobbyInventory.ShotgunShop, "Shotgun"), // 122
            NewWeapoon(SniperGO, LobbyInventory.SniperShop, "Sniper"), // 123
            NewWeapoon(GrenadeGO, LobbyInventory.GrenadeShop, "Grenade"), // 124
            NewWeapoon(HatchetGO, LobbyInventory.KnifeShop, "Knife"), // 125
            NewWeapoon(MP5GO, LobbyInventory.MP5Shop, "Rifle"), // 126
            NewWeapoon(Bazooka, LobbyInventory.BazookaShop, "Bazooka"), // 131
            NewWeapoon(RifleModGO, LobbyInventory.AK47ModShop, "Rifle"), // 132
            NewWeapoon(M14ModGO, LobbyInventory.M14ModShop, "Rifle"), // 133
            NewWeapoon(MP5ModGO, LobbyInventory.MP5ModShop, "Rifle"), // 134
            NewWeapoon(UZIModGO, LobbyInventory.UZIModShop, "Pistol"), // 135
            NewWeapoon(ZombieHandsGO, ZombieHandsParameters, "Zombie"), // 136
            NewWeapoon(ZombieGob, ZombieGobParameters, "Gob"), // 137
            NewWeapoon(AKSUGO, LobbyInventory.AKSUShop, "Rifle"), // 138
            NewWeapoon(SWDGO, LobbyInventory.SWDShop, "Sniper"), // 139
            NewWeapoon(KarambitGO, LobbyInventory.KarambitShop, "Knife"), // 140
        };
    }
    Weapoon InHands()
    {
        foreach (Weapoon weapoon in Weapoons())
            if (weapoon.GO.activeSelf)
                return weapoon;
        return null;
    }
    /// <summary>
    /// The shop entry of the weapon in the hands (its ammo and parameters), or null.
    /// </summary>
    public LobbyShopItem WeapoonInHands()
    {
        // Returns null when no listed object is active, as with an empty hand or a block in the
        // hands.
        Weapoon weapoon = InHands();
        return weapoon == null ? null : weapoon.Shop;
    }
    /// <summary>
    /// The hands play their hide clip; the weapon's object stays until DisableSelectedWeapoon.
    /// </summary>
    public void HideSelectedWeapoons()
    {
        // The type name is fully qualified because the string field Animation would otherwise hide
        // it. The animation needs a clip named "Hide".
        GetComponent<UnityEngine.Animation>().Play("Hide");
    }
    public void DisableSelectedWeapoon()
    {
        // Every listed object goes off, along with the end grenade, both blocks and the empty
        // hand. The zoom is then rechecked, since a sniper may have left the hands.
        foreach (Weapoon weapoon in Weapoons())
            weapoon.GO.SetActive(false);
        EndGrenadeGO.SetActive(false);
        BlockBlue.SetActive(false);
        BlockRed.SetActive(false);
        EmptyHandGO.SetActive(false);
        if (ZoomButton.Instance)
            ZoomButton.Instance.CheckSniperOrZoom();
    }
    public void ApplyParametersForSelectedWeapoon()
    {
        Weapoon weapoon = InHands();
        // With nothing active, PlayerControl keeps its previous values.
        if (weapoon == null)
            return;
        PlayerControl.Instance.Range = weapoon.Shop.Range;
        PlayerControl.Instance.FireRate = weapoon.Shop.FireRate;
        // Melee weapons, the grenade and the zombie entries give a MaxAmmo of 0.
        PlayerControl.Instance.MaxAmmo = weapoon.Shop.MaxAmmo;
        Animation = weapoon.Animation;
        if (ZoomButton.Instance)
            ZoomButton.Instance.CheckSniperOrZoom();
    }
    // Each kind's held weapon goes into the hands through its slot, as a click on it would.
    public void ShowPrimaryWeapoon()
    {
        // The kinds are NewInventory's own constants.
        NewInventory.Instance.SelectItemOfKind(NewInventory.MainGuns);
    }
    public void ShowSecondaryWeapoon()
    {
        NewInventory.Instance.SelectItemOfKind(NewInventory.SecondaryGuns);
    }
    public void ShowMeele()
    {
        NewInventory.Instance.SelectItemOfKind(NewInventory.Meele);
    }
    public void ShowExplosiv()
    {
        NewInventory.Instance.SelectItemOfKind(NewInventory.Explos);
    }

    void Awake()
    {
        Instance = this;
    }
}
