/*
 * Runs one crafting recipe button: each child CraftItem is an ingredient with a required quantity,
 * and the child ItemToCraft is the result. Availability is read from the Inventory on the
 * Engine-tagged object, and crafting moves quantities through it. The Engine's Craft component
 * clears selection and rechecks every recipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButton : MonoBehaviour
{
	void Start ()
	{

	}
	public void SelectItemFunction()
	{	
		// Other buttons are cleared first, so only this one ends at full alpha;
		// UnSelectItemFunction drops alpha back to 0.5.
		GameObject.FindGameObjectWithTag("Engine").GetComponent<Craft>().UnselectAllItems();
		Color c = GetComponent<Image>().color;
		c.a = 1f;
		GetComponent<Image>().color = c;
		SelectedButton = true;
		GameObject.FindGameObjectWithTag("Engine").GetComponent<Craft>().UseInvItem.GetComponent<Button>().interactable = true;
	}
	public void UnSelectItemFunction()
	{
		Color c = GetComponent<Image>().color;
		c.a = 0.5f;
		GetComponent<Image>().color = c;
	}

	public void CheckQuantityAllItemsToCraft()
	{
		// Starts true and any short ingredient turns it false, so a recipe with no CraftItem
		// children counts as available.
		ActiveButton = true;
		CraftItem[] CraftItemArray = GetComponentsInChildren<CraftItem>();
		foreach(CraftItem CI in CraftItemArray)
		{
		CI.UpdateItemQuantity();
			if(!CI.ActiveItem)
			{
				ActiveButton = false;
			}
		}
		if(ActiveButton)
		{
			GetComponent<Button>().interactable = true;
			GetComponentInChildren<ItemToCraft>().ItemToCraftAval();
		}
		else
		{	
			GetComponentInChildren<ItemToCraft>().ItemToCraftNOTAval();
			GetComponent<Button>().interactable = false;
		}
	}
	public void CraftItemFunction()
	{
		GameObject Engine = GameObject.FindGameObjectWithTag("Engine");
		CraftItem[] CraftItemArray = GetComponentsInChildren<CraftItem>();
		foreach(CraftItem CI in CraftItemArray)
		Engine.GetComponent<Inventory>().ReduceInventoryItem(CI.NumItem,CI.QuantityOfItem);
		ItemToCraft Item = GetComponentInChildren<ItemToCraft>();
		Engine.GetComponent<Inventory>().AddInventoryItem(Item.NumItem,Item.QuantityOfItem);
		GameObject.FindGameObjectWithTag("Engine").GetComponent<Craft>().CheckAllItemsToCraft();
	}
	public bool SelectedButton = false;
	public bool ActiveButton = true;
}
