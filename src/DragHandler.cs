/*
 * Makes an inventory item's UI element draggable and clickable, and swaps what the player holds
 * when it is selected. While dragged, the element sits under the game canvas and follows the
 * mouse; on release it snaps back unless something else reparented it. Clicking an item under a
 * panel named ItemPanel stores its NumberItem in NewInventory.SelectedItem, greys it, and starts a
 * coroutine that hides the held object, enables the one matched to NumberItem and broadcasts the
 * animation through PhotonServer. IDs 113 to 140 take that path; others go to SelectCubeInHands.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class DragHandler : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler,IPointerClickHandler
{
	/// <summary>
	/// Captured in OnBeginDrag so OnEndDrag can put the element back.
	/// </summary>
	private Vector3 StartPosition;
	/// <summary>
	/// Static, so it holds the one element being dragged across all instances, and it is null
	/// between drags.
	/// </summary>
	public static GameObject DragObject;
	private Transform StartParent;
	private bool FirstStart = true;
	public GameObject MyCanvas;
	public GameObject ParentObject;
	private Color TempColor;
	private NewInventory MyInventory;
	
	/// <summary>
	/// Each listed NumberItem hides its matching OFF object on the Shop singleton, and in Zombie
	/// mode item 136 starts tinted with the same grey used for selection.
	/// </summary>
	void Awake()
	{		
		TempColor = GetComponent<Image>().color;
		MyCanvas = GameObject.Find("GameCanvas");
		MyInventory = NewInventory.Instance;

		if(GetComponent<Item>().NumberItem == 124)
			Shop.Instance.GrenadeButtonOFF.SetActive(false);	
		if(GetComponent<Item>().NumberItem == 126)
			Shop.Instance.MP5ButtonOFF.SetActive(false);	
		if(GetComponent<Item>().NumberItem == 118)
			Shop.Instance.M14ButtonOFF.SetActive(false);	
		if(GetComponent<Item>().NumberItem == 114)
			Shop.Instance.UZIButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 120)
			Shop.Instance.AK47ButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 134)
			Shop.Instance.MP5ModButtonOFF.SetActive(false);	
		if(GetComponent<Item>().NumberItem == 133)
			Shop.Instance.M14ModButtonOFF.SetActive(false);	
		if(GetComponent<Item>().NumberItem == 135)
			Shop.Instance.UZIModButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 132)
			Shop.Instance.AK47ModButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 117)
			Shop.Instance.SpasButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 122)
			Shop.Instance.ShotgunButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 123)
			Shop.Instance.SniperButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 119)
			Shop.Instance.GlockButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 121)
			Shop.Instance.BerettaButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 125)
			Shop.Instance.KnifeButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 116)
			Shop.Instance.HatchetButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 115)
			Shop.Instance.DesertEagleButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 131)
			Shop.Instance.BazookaButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 113)
			Shop.Instance.KatanaButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 138)
			Shop.Instance.AKSUButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 139)
			Shop.Instance.SWDButtonOFF.SetActive(false);
		if(GetComponent<Item>().NumberItem == 140)
			Shop.Instance.KarambitButtonOFF.SetActive(false);


		if(GetComponent<Item>().NumberItem == 136 && GameInfo.Zombie)
			GetComponent<Image>().color = new Color(0.4f,0.4f,0.4f);
	}
	
	//Momevent Item
	public void OnBeginDrag(PointerEventData eventData)
	{
		DragObject = this.gameObject;
		StartPosition = transform.position;
		StartParent = transform.parent;
		ParentObject = transform.parent.gameObject;
		// Lets pointer raycasts pass through the dragged element so whatever lies beneath it can
		// receive the drop; OnEndDrag turns this back on.
		GetComponent<CanvasGroup>().blocksRaycasts = false;	
	}
	public void OnDrag(PointerEventData eventData)
	{
		transform.position = Input.mousePosition;
		// SetParent makes it the canvas's last child, so it draws over the canvas's other UI while
		// it moves.
		gameObject.transform.SetParent(MyCanvas.transform);
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		DragObject = null;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		// Still under the start parent or the canvas means nothing reparented it on drop, so it
		// returns to the slot and position saved at drag start.
		if(transform.parent == StartParent || transform.parent == MyCanvas.transform)
		{
			gameObject.transform.SetParent(ParentObject.transform);
			transform.position = StartPosition;
		}
		// A non-white tint marks the selected item, so dragging it clears every highlight and sets
		// SelectedItem to 0.
		if(GetComponent<Image>().color != Color.white)
		{
			ClearAllSelectedColors();
			MyInventory.SelectedItem = 0;
		}
	}
	public void OnPointerClick(PointerEventData eventData)
	{	
		SelectThisItem();
	}
	//Select Item
	public void SelectThisItem()
	{	
		// Only elements whose slot sits directly under an object named ItemPanel can be selected;
		// elsewhere a click does nothing.
		if(transform.parent.gameObject.transform.parent.gameObject.name == "ItemPanel")
		{
			MyInventory.SelectedItem = GetComponent<Item>().NumberItem;
			ClearAllSelectedColors();
			GetComponent<Image>().color = new Color(0.4f,0.4f,0.4f);
			StartCoroutine(HideAllAndShowNeedFromHands());
		}
	}

	/// <summary>
	/// Resets every object tagged Items to white, across all panels, before a new highlight is
	/// applied.
	/// </summary>
	public void ClearAllSelectedColors()
	{
		GameObject[] ItemsArray = GameObject.FindGameObjectsWithTag("Items");
		foreach(GameObject ItemGO in ItemsArray)
			ItemGO.GetComponent<Image>().color = Color.white;
	}
	//Select Pistol on Start
	public IEnumerator GetPistolOnStart()
	{	
		yield return new WaitForSeconds(0.5f);	
		Debug.Log("Show Pistol");
		StartCoroutine(HideAllAndShowNeedFromHands());
	}
	public IEnumerator HideAllAndShowNeedFromHands()
	{	
		PlayerAnimation MyPlayerAnim = PlayerAnimation.Instance;
		// Ammo is saved before anything is hidden, and 0.6 s passes between HideSelectedWeapoons
		// and DisableSelectedWeapoon before the new object is enabled.
		ReloadButton.Instance.SaveAmmo();
		MyPlayerAnim.HideSelectedWeapoons();	
		yield return new WaitForSeconds(0.6f);
		MyPlayerAnim.DisableSelectedWeapoon();
		FirstStart = false;
		// Each ID in this branch enables its own PlayerAnimation objects; IDs without a match
		// still run the parameter, ammo and broadcast steps below.
		if(GetComponent<Item>().NumberItem >= 113 && GetComponent<Item>().NumberItem <= 140)
		{
			if(GetComponent<Item>().NumberItem == 120)
				MyPlayerAnim.RifleGO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 118)
				MyPlayerAnim.M14GO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 126)
				MyPlayerAnim.MP5GO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 114)
				MyPlayerAnim.UZIGO.gameObject.SetActive(true);	
			
			if(GetComponent<Item>().NumberItem == 132)
				MyPlayerAnim.RifleModGO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 133)
				MyPlayerAnim.M14ModGO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 134)
				MyPlayerAnim.MP5ModGO.gameObject.SetActive(true);	
			if(GetComponent<Item>().NumberItem == 135)
				MyPlayerAnim.UZIModGO.gameObject.SetActive(true);	
			
			if(GetComponent<Item>().NumberItem == 121)
				MyPlayerAnim.PistolGO.gameObject.SetActive(true);
			if(GetComponent<Item>().NumberItem == 119)
				MyPlayerAnim.PistolGlokGO.gameObject.SetActive(true);
			
			if(GetComponent<Item>().NumberItem == 122)
				MyPlayerAnim.ShotgunGO.gameObject.SetActive(true);
			if(GetComponent<Item>().NumberItem == 117)
				MyPlayerAnim.ShotgunBlokyGO.gameObject.SetActive(true);	
			
			if(GetComponent<Item>().NumberItem == 123)
				MyPlayerAnim.SniperGO.gameObject.SetActive(true);
			
			if(GetComponent<Item>().NumberItem == 115)
				MyPlayerAnim.PistolDEGO.gameObject.SetActive(true);
			if(GetComponent<Item>().NumberItem == 131)
				MyPlayerAnim.Bazooka.gameObject.SetActive(true);
			// 125 also plays the knife sound through PlayerAudio.
			if(GetComponent<Item>().NumberItem == 125)
				{	MyPlayerAnim.HatchetGO.gameObject.SetActive(true);
					PlayerAudio.Instance.GetKnife();
				}
			if(GetComponent<Item>().NumberItem == 116)
				MyPlayerAnim.NewHatchetGO.SetActive(true);
		
			if(GetComponent<Item>().NumberItem == 113)
				MyPlayerAnim.Katana.SetActive(true);
			
			if(GetComponent<Item>().NumberItem == 136)
				MyPlayerAnim.ZombieHandsGO.SetActive(true);
			if(GetComponent<Item>().NumberItem == 137)
				MyPlayerAnim.ZombieGob.SetActive(true);


			if(GetComponent<Item>().NumberItem == 138)
				MyPlayerAnim.AKSUGO.SetActive(true);
			if(GetComponent<Item>().NumberItem == 139)
				MyPlayerAnim.SWDGO.SetActive(true);
			if(GetComponent<Item>().NumberItem == 140)
				MyPlayerAnim.KarambitGO.SetActive(true);




			PlayerAnimation.Instance.ApplyParametersForSelectedWeapoon();
			
			if(ReloadButton.Instance)
   				ReloadButton.Instance.LoadAmmo();
			
			// The grenade objects show only while the inventory holds at least one 124; Range 30
			// and the GrenadeShop FireRate are set after ApplyParametersForSelectedWeapoon, so
			// they override what it set.
			if(GetComponent<Item>().NumberItem == 124 && MyInventory.GetQantityItems(124) > 0)//Grenade
			{
				MyPlayerAnim.EndGrenadeGO.SetActive(true);
				MyPlayerAnim.GrenadeGO.gameObject.SetActive(true);
				PlayerControl.Instance.Range = 30f;
				PlayerControl.Instance.FireRate = LobbyInventory.GrenadeShop.FireRate;

				MyPlayerAnim.Animation = "Grenade";
			}
			
			// Sends MyPlayerAnim.Animation, as left by the steps above, to the other players.
			PhotonServer.Instance.SendAnimationToAllEnemies(MyPlayerAnim.Animation);	
			ReloadButton.Instance.UpdateClip();
		}
		else
			SelectCubeInHands();
	}
	
	public void SelectCubeInHands()
	{	
		// Within 1 to 40 only 28 has a held block; 33 is checked separately and shows BlockRed.
		if(GetComponent<Item>().NumberItem >= 1 && GetComponent<Item>().NumberItem <= 40)
		{
			if(GetComponent<Item>().NumberItem == 28)
				PlayerAnimation.Instance.BlockBlue.SetActive(true);
		}
		if(GetComponent<Item>().NumberItem == 33)
			PlayerAnimation.Instance.BlockRed.SetActive(true);		

		// Reach is 25 in Builder mode and 5 in every other mode.
		if(GameInfo.GameMode == "Builder")
			PlayerControl.Instance.Range = 25f;
		else
			PlayerControl.Instance.Range = 5f;
		PhotonServer.Instance.SendAnimationToAllEnemies("EmptyHand");
		PlayerAnimation.Instance.EmptyHandGO.gameObject.SetActive(true);
		ReloadButton.Instance.UpdateClip();	
		// The brush panel is hidden only in Builder mode and only when a Brush instance exists.
		if(GameInfo.GameMode == "Builder" && Brush.Instance)
			Brush.Instance.ShowBrushPanel(false);
	}
}
