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
        public ushort Item;
        public GameObject GO;
        public LobbyShopItem Shop;
        public string Animation;
    }
    static Weapoon W(ushort item, GameObject go, LobbyShopItem shop, string animation)
    {
        return new Weapoon { Item = item, GO = go, Shop = shop, Animation = animation };
    }
    // Every hand-held item: its number, its object in the hands, its shop entry, its hand animation.
    Weapoon[] Weapoons()
    {
        return new[] {
            W(113, Katana, LobbyInventory.KatanaShop, "Katana"),
            W(114, UZIGO, LobbyInventory.UZIShop, "Pistol"),
            W(115, PistolDEGO, LobbyInventory.DesertEagleShop, "Pistol"),
            W(116, NewHatchetGO, LobbyInventory.HatchetShop, "Knife"),
            W(117, ShotgunBlokyGO, LobbyInventory.ShotgunBlokyShop, "Shotgun"),
            W(118, M14GO, LobbyInventory.M14Shop, "Rifle"),
            W(119, PistolGlokGO, LobbyInventory.GlokShop, "Pistol"),
            W(120, RifleGO, LobbyInventory.AK47Shop, "Rifle"),
            W(121, PistolGO, LobbyInventory.BerettaShop, "Pistol"),
            W(122, ShotgunGO, LobbyInventory.ShotgunShop, "Shotgun"),
            W(123, SniperGO, LobbyInventory.SniperShop, "Sniper"),
            W(124, GrenadeGO, LobbyInventory.GrenadeShop, "Grenade"),
            W(125, HatchetGO, LobbyInventory.KnifeShop, "Knife"),
            W(126, MP5GO, LobbyInventory.MP5Shop, "Rifle"),
            W(131, Bazooka, LobbyInventory.BazookaShop, "Bazooka"),
            W(132, RifleModGO, LobbyInventory.AK47ModShop, "Rifle"),
            W(133, M14ModGO, LobbyInventory.M14ModShop, "Rifle"),
            W(134, MP5ModGO, LobbyInventory.MP5ModShop, "Rifle"),
            W(135, UZIModGO, LobbyInventory.UZIModShop, "Pistol"),
            W(136, ZombieHandsGO, ZombieHandsParameters, "Zombie"),
            W(137, ZombieGob, ZombieGobParameters, "Gob"),
            W(138, AKSUGO, LobbyInventory.AKSUShop, "Rifle"),
            W(139, SWDGO, LobbyInventory.SWDShop, "Sniper"),
            W(140, KarambitGO, LobbyInventory.KarambitShop, "Knife"),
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
        Weapoon weapoon = InHands();
        return weapoon == null ? null : weapoon.Shop;
    }
    /// <summary>
    /// The hands play their hide clip; the weapon's object stays until DisableSelectedWeapoon.
    /// </summary>
    public void HideSelectedWeapoons()
    {
        GetComponent<UnityEngine.Animation>().Play("Hide");
    }
    public void DisableSelectedWeapoon()
    {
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
        if (weapoon == null)
            return;
        PlayerControl.Instance.Range = weapoon.Shop.Range;
        PlayerControl.Instance.FireRate = weapoon.Shop.FireRate;
        PlayerControl.Instance.MaxAmmo = weapoon.Shop.MaxAmmo;
        Animation = weapoon.Animation;
        if (ZoomButton.Instance)
            ZoomButton.Instance.CheckSniperOrZoom();
    }
    // Each kind's held weapon goes into the hands through its slot, as a click on it would.
    public void ShowPrimaryWeapoon()
    {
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
