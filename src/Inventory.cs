/*
 * Holds the player's survival state: life, hunger, position, gold and id. Item calls are forwarded
 * to NewInventory's store. SaveGameToServer sends the store and this state through BlokyClient.
 * ReloadInventory swaps the store's contents for TempNumItem and TempQuantityOfItems, which must
 * be filled in parallel beforehand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{

    public static Inventory Instance { get; private set; }
    public GameObject LostConnectionPanel;
    public GameObject TeamPanelGO;
    public GameObject TimerGO;
    public GameObject EndGamePanel;
    public GameObject GoldRevenue;
    public List<ushort> TempNumItem;
    public List<ushort> TempQuantityOfItems;
    public float Life = 100;
    public float Hungry = 100;
    public Text LifeText;
    public Text HungryText;
    public float GoldRevenueTime = 2f;
    public float PlayerPositionX;
    public float PlayerPositionY;
    public float PlayerPositionZ;
    public int GoldCoins;
    public string ID;
    // Two bytes a number, as the block server stores them.
    public static List<ushort> GetList(byte[] bytes)
    {
        // BlockCopy copies raw memory in the platform's byte order. An odd trailing byte is
        // dropped, so 5 bytes give 2 numbers.
        ushort[] items = new ushort[bytes.Length / sizeof(ushort)];
        System.Buffer.BlockCopy(bytes, 0, items, 0, items.Length * sizeof(ushort));
        return new List<ushort>(items);
    }
    public static byte[] GetBytes(List<ushort> list)
    {
        byte[] bytes = new byte[list.Count * sizeof(ushort)];
        // This is the inverse of GetList; an empty list gives an empty array.
        System.Buffer.BlockCopy(list.ToArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }
    // The items live in NewInventory's store, which both serve.
    public ushort GetQantityItems(ushort numItem)
    {
        return NewInventory.Instance.GetQantityItems(numItem);
    }
    public void AddInventoryItem(ushort numItem, ushort quantity)
    {
        NewInventory.Instance.AddInventoryItem(numItem, quantity);
    }
    public void ReduceInventoryItem(ushort numItem, ushort quantity)
    {
        NewInventory.Instance.ReduceInventoryItem(numItem, quantity);
    }
    // The held items and the player's state go to the block server.
    public void SaveGameToServer()
    {
        NewInventory store = NewInventory.Instance;
        Engine.BlokyNetwork.GetComponent<BlokyClient>().SaveInventoryToServer(store.NumItem, store.QuantityOfItems, Life, Hungry, PlayerPositionX, PlayerPositionY, PlayerPositionZ, GoldCoins, ID);
    }
    public void ExitGame()
    {
        Network.Disconnect();
        Application.LoadLevel(0);
    }
    // The gold popup hides itself after a moment.
    public void RemoveGoldRevenue()
    {
        // The delay comes from GoldRevenueTime, unlike GameUI's fixed 1.5 seconds.
        Invoke("HideGoldRevenue", GoldRevenueTime);
    }
    void HideGoldRevenue()
    {
        GoldRevenue.SetActive(false);
    }
    public void UpdateHungryAndHealth()
    {
        // Negative values show as 0, and "0" rounds to a whole number: 12.6 shows as "13".
        LifeText.text = Mathf.Max(Life, 0).ToString("0");
        HungryText.text = Mathf.Max(Hungry, 0).ToString("0");
    }
    // The held items replaced by the ones the block server sent.
    public void ReloadInventory()
    {
        // The loop iterates a copy so NumItem may change while items are reduced. ushort.MaxValue
        // asks for the whole stack of each item.
        foreach (ushort numItem in NewInventory.Instance.NumItem.ToArray())
            ReduceInventoryItem(numItem, ushort.MaxValue);
        // TempQuantityOfItems must be at least as long as TempNumItem.
        for (int i = 0; i < TempNumItem.Count; i++)
            AddInventoryItem(TempNumItem[i], TempQuantityOfItems[i]);
        UpdateHungryAndHealth();
    }

    void Awake()
    {
        Instance = this;
    }
}
