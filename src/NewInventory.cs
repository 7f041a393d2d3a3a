using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item store: item numbers with their quantities, each held item shown as a slot in a free
/// cell of ItemPanel. Inventory hands its item calls on to it.
/// </summary>
public class NewInventory : MonoBehaviour
{

    public static NewInventory Instance { get; private set; }
    public ushort SelectedItem;
    public List<ushort> NumItem = new List<ushort>();
    public List<ushort> QuantityOfItems = new List<ushort>();
    // The panel whose children are the cells, and the inactive slot prefab (Item, DragHandler,
    // Image, CanvasGroup, tag "Items").
    public GameObject ItemPanel;
    public GameObject SlotPrefab;
    public Text GoldCoinsText;
    public Text SilverCoinsText;
    private List<GameObject> Slots = new List<GameObject>();

    // The kinds of weapons, by item number.
    public static readonly ushort[] MainGuns = { 114, 117, 118, 120, 122, 123, 126, 132, 133, 134, 135, 138, 139 };
    public static readonly ushort[] SecondaryGuns = { 115, 119, 121 };
    public static readonly ushort[] Meele = { 113, 116, 125, 140 };
    public static readonly ushort[] Explos = { 124, 131 };

    public ushort GetQantityItems(ushort numItem)
    {
        int i = NumItem.IndexOf(numItem);
        return i < 0 ? (ushort)0 : QuantityOfItems[i];
    }
    /// <summary>
    /// A new item needs a free cell for its slot; with none it is not added.
    /// </summary>
    public bool AddInventoryItem(ushort numItem, ushort quantity)
    {
        int i = NumItem.IndexOf(numItem);
        if (i >= 0)
        {
            QuantityOfItems[i] += quantity;
        }
        else
        {
            Transform cell = null;
            for (int c = 0; c < ItemPanel.transform.childCount && cell == null; c++)
                if (ItemPanel.transform.GetChild(c).childCount == 0)
                    cell = ItemPanel.transform.GetChild(c);
            if (cell == null)
                return false;
            // The slot's Awake reads its number, so the number is set before it is activated.
            GameObject slot = Instantiate(SlotPrefab);
            slot.name = "Item" + numItem;
            slot.GetComponent<Item>().NumberItem = numItem;
            slot.transform.SetParent(cell, false);
            slot.SetActive(true);
            NumItem.Add(numItem);
            QuantityOfItems.Add(quantity);
            Slots.Add(slot);
        }
        return true;
    }
    /// <summary>
    /// A quantity that reaches 0 removes the item and its slot.
    /// </summary>
    public void ReduceInventoryItem(ushort numItem, ushort quantity)
    {
        int i = NumItem.IndexOf(numItem);
        if (i < 0)
            return;
        if (QuantityOfItems[i] > quantity)
        {
            QuantityOfItems[i] -= quantity;
            return;
        }
        Destroy(Slots[i]);
        NumItem.RemoveAt(i);
        QuantityOfItems.RemoveAt(i);
        Slots.RemoveAt(i);
        if (SelectedItem == numItem)
            SelectedItem = 0;
    }
    void DeleteItems(ushort[] kind)
    {
        foreach (ushort numItem in kind)
            ReduceInventoryItem(numItem, ushort.MaxValue);
    }
    public void DeleteMainGunsFromInventory()
    {
        DeleteItems(MainGuns);
    }
    public void DeleteSecondaryGunsFromInventory()
    {
        DeleteItems(SecondaryGuns);
    }
    public void DeleteMeeleFromInventory()
    {
        DeleteItems(Meele);
    }
    public void DeleteExplosFromInventory()
    {
        DeleteItems(Explos);
    }
    /// <summary>
    /// Selects the slot of the first held item of a kind, as a click on it would.
    /// </summary>
    public void SelectItemOfKind(ushort[] kind)
    {
        foreach (ushort numItem in kind)
        {
            int i = NumItem.IndexOf(numItem);
            if (i >= 0)
            {
                Slots[i].GetComponent<DragHandler>().SelectThisItem();
                return;
            }
        }
    }
    public void UpdateGoldSilverCoins()
    {
        GoldCoinsText.text = LobbyInventory.GoldCoins.ToString();
        SilverCoinsText.text = LobbyInventory.SilverCoins.ToString();
    }

    void Awake()
    {
        Instance = this;
    }
}
