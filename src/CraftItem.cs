/*
 * Marks one ingredient as met or short by comparing the Engine Inventory's count of NumItem with
 * QuantityOfItem, tinting its text white or red.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftItem : MonoBehaviour
{
	void Start ()
	{
		UpdateItemQuantity();
	}
	public void UpdateItemQuantity()
	{
		if(GameObject.FindGameObjectWithTag("Engine").GetComponent<Inventory>().GetQantityItems(NumItem) >= QuantityOfItem)
		{	
			GetComponentInChildren<Text>().color = Color.white;
			ActiveItem = true;
		}
		else
		{
			GetComponentInChildren<Text>().color = Color.red;
			ActiveItem = false;
		}
	}

	public ushort NumItem;
	public ushort QuantityOfItem;
	public bool ActiveItem = false;
}
