/*
 * Exercises the shop and crafting on level 1. Each fact sets the account's silver and gold, calls
 * a shop or craft method directly, and checks the inventory through NewInventory, the coin fields
 * on LobbyInventory and UI objects found by name. A purchase is answered a frame later, so facts
 * that buy call Answer before checking. Equipping goes through a timed hand change, so those facts
 * run the host first. Log collects the RPC and analytics lines the facts look for.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static Shop Shop => Shop.Instance;
    static NewInventory Inv => NewInventory.Instance;
    /// <summary>
    /// GameObject.Find sees only active objects, so the named object must exist and be active.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Level 1 in a TDM match, with the account's coins.
    static void Start(int silver, int gold)
    {
        Load(1);
        // Coins are set after Load, on the static LobbyInventory fields.
        LobbyInventory.SilverCoins = silver;
        LobbyInventory.GoldCoins = gold;
    }

    // The store answers a frame after the purchase is asked for.
    static void Answer() => UnityHost.Frame(0.02f);

    [Fact]
    public void CraftingTakesTheIngredientsAddsTheResultAndSaves()
    {
        Start(0, 0);
        Inventory inventory = Inventory.Instance;
        // 12 of block 28 and 5 of block 33 cover the grenade recipe, which leaves 2 and 0 and
        // yields one item 124.
        inventory.AddInventoryItem(28, 12);
        inventory.AddInventoryItem(33, 5);
        Craft craft = inventory.GetComponent<Craft>();
        craft.CheckAllItemsToCraft();
        Get<CraftButton>("CraftGrenade").SelectItemFunction();
        Assert.True(Get<Button>("UseInvItem").interactable);
        // The chosen recipe shows at full opacity and the other at half.
        Assert.Equal(1f, Get<Image>("CraftGrenade").color.a);
        Assert.Equal(0.5f, Get<Image>("CraftRedBlocks").color.a);

        craft.CraftSelectedItem();
        Assert.Equal(new ushort[] { 2, 0, 1 }, new ushort[] { inventory.GetQantityItems(28), inventory.GetQantityItems(33), inventory.GetQantityItems(124) });
        // The other recipe needed the blocks that were spent.
        Assert.False(Get<Button>("CraftRedBlocks").interactable);
        Assert.False(Get<Button>("UseInvItem").interactable);
        // Crafting also sends the SetInventory RPC.
        Assert.Contains("RPC sent: SetInventory", Log);
    }

    [Fact]
    public void OneIngredientShortMakesTheRecipeNotCraftable()
    {
        Start(0, 0);
        // The grenade takes 10 of block 28 and 5 of block 33, since 12 and 5 left 2 and 0. So 10
        // and 4 fall short only on 33: its count is red and the result is dimmed, while the
        // red-blocks recipe stays available.
        Inv.AddInventoryItem(28, 10);
        Inv.AddInventoryItem(33, 4);
        Inventory.Instance.GetComponent<Craft>().CheckAllItemsToCraft();
        Assert.False(Get<Button>("CraftGrenade").interactable);
        Assert.Equal(Color.white, Get<CraftItem>("CraftGrenadeItem28").GetComponentInChildren<Text>().color);
        Assert.Equal(Color.red, Get<CraftItem>("CraftGrenadeItem33").GetComponentInChildren<Text>().color);
        Assert.Equal(0.5f, Get<Image>("CraftGrenadeResult").color.a);
        Assert.True(Get<Button>("CraftRedBlocks").interactable);
        Assert.Equal(1f, Get<Image>("CraftRedBlocksResult").color.a);
    }

    [Fact]
    public void ShopShowsBoughtWeaponsAndAmmoAddsAClipToTheWeaponInHand()
    {
        Start(100, 0);
        // Only weapons marked bought are shown.
        LobbyInventory.AK47Shop.Byed = true;
        LobbyInventory.KnifeShop.Byed = false;
        Shop.ShowShopPannel();
        Assert.True(Shop.AK47GO.activeSelf);
        Assert.False(Shop.KnifeGO.activeSelf);

        Shop.SelectAK47();
        // The AK47's ON button shows after 1.2 seconds. Buying ammo then adds a 30-round clip for
        // 10 silver, 100 to 90, and updates the label.
        UnityHost.Run(1.2f);
        Assert.True(Shop.AK47ButtonON.activeSelf);
        Assert.False(Shop.AK47ButtonOFF.activeSelf);
        int ammo = PlayerControl.Instance.TotalAmmo;
        Shop.ByAmmo();
        Answer();
        Assert.Equal(ammo + 30, PlayerControl.Instance.TotalAmmo);
        Assert.Equal(90, LobbyInventory.SilverCoins);
        Assert.Equal("90", Inv.SilverCoinsText.text);
        Assert.Contains("Analytics: ByAmmoSilver silver=10", Log);
    }

    [Fact]
    public void GrenadePriceDoublesUpTo160()
    {
        Start(1000, 0);
        LobbyInventory.BazookaShop.Selected = false;
        LobbyInventory.GrenadeShop.Price = 20;
        // The price is read after each purchase: from 20 it doubles to 40, 80 and 160, then stays
        // at 160. The coins spent are the prices before each purchase, 20 + 40 + 80 + 160 = 300,
        // leaving 700.
        int[] prices = Enumerable.Range(0, 4).Select(i => { Shop.ByGrenade(); return LobbyInventory.GrenadeShop.Price; }).ToArray();
        Answer();
        Assert.Equal(new[] { 40, 80, 160, 160 }, prices);
        Assert.Equal(1000 - 20 - 40 - 80 - 160, LobbyInventory.SilverCoins);
        Assert.Equal(4, Inv.GetQantityItems(124));
    }

    [Fact]
    public void TooFewCoinsBuysNothingAndTheButtonComesBack()
    {
        Start(5, 0);
        // With 5 silver nothing is bought. The all-ammo button is disabled while the request is
        // pending, and the answer enables both buttons, even the one disabled here.
        Shop.ByAllAmmo();
        Assert.False(Shop.ByAllAmmoButton.GetComponent<Button>().interactable);
        Shop.ByBlocksButton.GetComponent<Button>().interactable = false;
        Shop.ByBlocks();
        Answer();
        Assert.True(Shop.ByAllAmmoButton.GetComponent<Button>().interactable);
        Assert.True(Shop.ByBlocksButton.GetComponent<Button>().interactable);
        Assert.Empty(Inv.NumItem);
        Assert.Equal(5, LobbyInventory.SilverCoins);
    }

    [Fact]
    public void AllAmmoInZombieGamesGivesGobsAndBlocks()
    {
        Start(0, 1);
        GameInfo.Zombie = true;
        // In a zombie game all ammo takes the one gold and gives 3 of item 137 and 45 of block 33,
        // in that order.
        Shop.ByAllAmmo();
        Answer();
        Assert.Equal(new ushort[] { 137, 33 }, Inv.NumItem);
        Assert.Equal(new ushort[] { 3, 45 }, Inv.QuantityOfItems);
        Assert.Equal(0, LobbyInventory.GoldCoins);
    }

    [Fact]
    public void BazookaAndGrenadeExchangeKeepsTheGrenadeCount()
    {
        Start(0, 0);
        Shop.SelectAK47();
        // Three grenades are exchanged for one bazooka and back again. The count of 3 returns, and
        // the AK47 stays selected alongside the grenade.
        Inv.AddInventoryItem(124, 3);
        Shop.SelectBazooka();
        UnityHost.Run(0.6f);
        Assert.Equal(new ushort[] { 0, 1 }, new[] { Inv.GetQantityItems(124), Inv.GetQantityItems(131) });
        Shop.SelectGrenade();
        UnityHost.Run(0.6f);
        Assert.Equal(new ushort[] { 3, 0 }, new[] { Inv.GetQantityItems(124), Inv.GetQantityItems(131) });
        Assert.True(LobbyInventory.GrenadeShop.Selected && LobbyInventory.AK47Shop.Selected);
        Assert.True(Shop.BazookaButtonOFF.activeSelf && Shop.AK47ButtonON.activeSelf);
        // Choosing the grenade again keeps a grenade bought since.
        Inv.AddInventoryItem(124, 1);
        Shop.SelectGrenade();
        UnityHost.Run(0.6f);
        Assert.Equal(4, Inv.GetQantityItems(124));
    }

    [Fact]
    public void SpawnersPlaceAFloatingPickupAtOnceThenOneEvery12Seconds()
    {
        Start(0, 0);
        UnityHost.Run(0.2f);
        Assert.Equal(2, Object.FindObjectsOfType<FlyGun>().Length);
        UnityHost.Run(12f);
        // Two pickups exist shortly after load and four after 12 more seconds. Each floats between
        // 8.25 and 8.75 in height, and not all of them sit exactly at 8.5.
        FlyGun[] pickups = Object.FindObjectsOfType<FlyGun>();
        Assert.Equal(4, pickups.Length);
        Assert.All(pickups, p => Assert.InRange(p.transform.position.y, 8.25f, 8.75f));
        Assert.Contains(pickups, p => p.transform.position.y != 8.5f);
    }
}
