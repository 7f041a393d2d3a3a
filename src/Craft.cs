/*
 * Runs the crafting panel. Start looks up the use button and the panel by object name. It asks
 * every CraftButton under the panel to check quantities, then clears all selections. Crafting runs
 * the craft step of each selected button, clears the selections and saves through the Inventory
 * component on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Craft : MonoBehaviour
{
    public GameObject UseInvItem;
    public GameObject CraftPannel;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find replaces any Inspector value and returns null when no active object has
        // that name, which makes the loops below throw.
        UseInvItem = GameObject.Find("UseInvItem");
        CraftPannel = GameObject.Find("CraftPanel");
        CheckAllItemsToCraft();
        UnselectAllItems();
    }

    public void CheckAllItemsToCraft()
    {
        Component[] CraftButtonArr = CraftPannel.GetComponentsInChildren<CraftButton>();
        foreach (CraftButton craftButton in CraftButtonArr)
        {
            craftButton.CheckQuantityAllItemsToCraft();
        }
    }

    public void UnselectAllItems()
    {
        UseInvItem.GetComponent<Button>().interactable = false;
        Component[] CraftButtonArr = CraftPannel.GetComponentsInChildren<CraftButton>();
        foreach (CraftButton craftButton in CraftButtonArr)
        {
            craftButton.UnSelectItemFunction();
            // Resetting SelectedButton here stops the next CraftSelectedItem call from crafting
            // the same buttons again.
            craftButton.SelectedButton = false;
        }
    }

    public void CraftSelectedItem()
    {
        Component[] CraftButtonArr = CraftPannel.GetComponentsInChildren<CraftButton>();
        foreach (CraftButton craftButton in CraftButtonArr)
        {
            if (craftButton.SelectedButton)
            {
                craftButton.CraftItemFunction();
            }
        }

        UnselectAllItems();
        UseInvItem.GetComponent<Button>().interactable = false;

        gameObject.GetComponent<Inventory>().SaveGameToServer();
    }
}
