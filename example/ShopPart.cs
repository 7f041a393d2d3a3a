// Level part for crafting, the in-game shop and weapon pickups: the craft panel with its recipes,
// the shop panel with its entries and buttons, the store (PShop), analytics, and the pickup spawners.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static partial void Shop1()
    {
        GameObject.FindGameObjectWithTag("Engine").AddComponent<Craft>();
        GameObject craftPanel = Make("CraftPanel", GameObject.Find("GameCanvas"));
        Make("UseInvItem", craftPanel).AddComponent<Button>();
        MakeRecipe("CraftGrenade", craftPanel, 124, 1, 28, 10, 33, 5);
        MakeRecipe("CraftRedBlocks", craftPanel, 33, 10, 28, 10);

        MakeShop(GameUI.Instance.ShopPanelGO);
        Make("PShop").AddComponent<PShop>();
        Make("LevelAnalytics").AddComponent<LevelAnalytics>();
        MakeSpawners(new Vector3(4, 8.5f, 12), new Vector3(12, 8.5f, 12));
        Make("ShopView").AddComponent<ShopView>();
    }

    // A recipe button: one CraftItem row (with its quantity Text) per ingredient pair (item, quantity),
    // then the result.
    static void MakeRecipe(string name, GameObject panel, ushort item, ushort quantity, params ushort[] ingredients)
    {
        GameObject button = Make(name, panel);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<CraftButton>();
        for (int i = 0; i < ingredients.Length; i += 2)
        {
            CraftItem row = Make(name + "Item" + ingredients[i], button).AddComponent<CraftItem>();
            row.NumItem = ingredients[i];
            row.QuantityOfItem = ingredients[i + 1];
            MakeText("Quantity", row.gameObject).text = ingredients[i + 1].ToString();
        }
        ItemToCraft result = Make(name + "Result", button).AddComponent<ItemToCraft>();
        result.gameObject.AddComponent<Image>();
        result.NumItem = item;
        result.QuantityOfItem = quantity;
    }

    // Every GameObject field of Shop gets an object of its name: the entries (…GO) under the panel,
    // each button with an Image inside its entry (an ON/OFF pair in its weapon's entry).
    static void MakeShop(GameObject panel)
    {
        Shop shop = Make("Shop", panel).AddComponent<Shop>();
        FieldInfo[] fields = typeof(Shop).GetFields();
        foreach (FieldInfo f in fields)
            if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("GO"))
                f.SetValue(shop, Make(f.Name, panel));
        foreach (FieldInfo f in fields)
        {
            if (f.FieldType != typeof(GameObject) || f.Name.EndsWith("GO"))
                continue;
            string entry = f.Name switch
            {
                "PrimaryWeapoonAmmoButton" => "ByAmmoGO",
                "GrenadeButton" => "ByGrenadeGO",
                "GrenadeButtonON" or "GrenadeButtonOFF" => "SelectGrenadeGO",
                _ => f.Name.Substring(0, f.Name.IndexOf("Button")) + "GO"
            };
            GameObject button = Make(f.Name, (GameObject)typeof(Shop).GetField(entry)?.GetValue(shop) ?? panel);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            // No weapon is selected yet: every ON button starts hidden (fly mode's OFF button covers its ON).
            button.SetActive(!f.Name.EndsWith("ButtonON") || f.Name == "FlyModeButtonON");
            f.SetValue(shop, button);
        }
        Make("Icon", shop.ByAllAmmoButton).AddComponent<Image>();
        shop.GrenadePrice = MakeText("GrenadePrice", shop.ByGrenadeGO);
        shop.Filename = Make("Filename", shop.SaveFileGO).AddComponent<InputField>();
    }

    // One spawner at each point; the gun prefabs sit under an inactive holder, so their copies are active.
    static void MakeSpawners(params Vector3[] points)
    {
        GameObject prefabs = MakePanel("GunPrefabs", null, false);
        FieldInfo[] guns = typeof(SpawnerGuns).GetFields();
        GameObject[] prefab = new GameObject[guns.Length];
        for (int i = 0; i < guns.Length; i++)
            prefab[i] = Make(guns[i].Name.Replace("GO", "Pickup"), prefabs);
        foreach (Vector3 point in points)
        {
            SpawnerGuns spawner = Make("SpawnerGuns").AddComponent<SpawnerGuns>();
            spawner.transform.position = point;
            for (int i = 0; i < guns.Length; i++)
                guns[i].SetValue(spawner, prefab[i]);
        }
    }
}

// The host's eye on crafting, the shop and the pickups: it prints their state.
public class ShopView : MonoBehaviour
{
    // The coins and the bought weapons (shop entries, e.g. AK47Shop,BazookaShop) of the player's
    // account, as the lobby's cloud account would hand them over.
    public void Account(int silver, int gold, string bought)
    {
        LobbyInventory.SilverCoins = silver;
        LobbyInventory.GoldCoins = gold;
        foreach (string entry in bought.Split(','))
            ((LobbyShopItem)typeof(LobbyInventory).GetField(entry).GetValue(null)).Byed = true;
    }

    // Each recipe: craftable or not, selected, its ingredients (white or red) and its result (faded or full).
    public void Craft()
    {
        foreach (CraftButton recipe in GameObject.Find("CraftPanel").GetComponentsInChildren<CraftButton>())
            Debug.Log(recipe.name + (recipe.GetComponent<Button>().interactable ? " craftable" : " not craftable")
                + (recipe.SelectedButton ? ", selected" : "") + ": "
                + string.Join(" ", recipe.GetComponentsInChildren<CraftItem>().Select(i => i.NumItem + "x" + i.QuantityOfItem
                    + (i.GetComponentInChildren<Text>().color == Color.red ? " red" : " white")))
                + " -> " + Result(recipe.GetComponentInChildren<ItemToCraft>()));
        Debug.Log("UseInvItem " + (GameObject.Find("UseInvItem").GetComponent<Button>().interactable ? "on" : "off"));
    }

    static string Result(ItemToCraft result)
    {
        return result.NumItem + "x" + result.QuantityOfItem + (result.GetComponent<Image>().color.a < 1f ? " faded" : " full");
    }

    // Coins, grenade price, ammo in hand, the panel, the entries shown, the weapons selected (ON) and
    // the buttons shown (one that cannot be pressed in brackets).
    public void Shop()
    {
        Shop shop = global::Shop.Instance;
        GameObject[] all = typeof(Shop).GetFields().Where(f => f.FieldType == typeof(GameObject))
            .Select(f => (GameObject)f.GetValue(shop)).Where(go => go.activeInHierarchy).ToArray();
        Debug.Log("Silver " + LobbyInventory.SilverCoins + ", gold " + LobbyInventory.GoldCoins + ", grenade price "
            + LobbyInventory.GrenadeShop.Price + ", ammo " + PlayerControl.Instance.TotalAmmo
            + (GameUI.Instance.ShopPanelGO.transform.localScale.x > 0 ? ", shop shown" : ", shop hidden")
            + "; entries: " + string.Join(" ", all.Where(go => go.name.EndsWith("GO")).Select(go => go.name))
            + "; on: " + string.Join(" ", all.Where(go => go.name.EndsWith("ON")).Select(go => go.name))
            + "; buttons: " + string.Join(" ", all.Where(go => go.name.EndsWith("Button") || go.name == "FlyModeButtonOFF")
                .Select(go => go.GetComponent<Button>().interactable ? go.name : "(" + go.name + ")")));
    }

    // The pickups floating in the world.
    public void Pickups()
    {
        Debug.Log("Pickups: " + string.Join(" ", FindObjectsOfType<FlyGun>().Select(p => p.name + " at " + p.transform.position)));
    }
}
