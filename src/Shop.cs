/*
 * Runs the in-game shop panel: it shows or hides weapon and supply entries by game mode, purchases
 * and coin counts, swaps the player's weapons, and saves builder maps to disk. Purchases start
 * through PShop with a price and an item code, and ByItemItself branches on those same codes to
 * hand over ammo, blocks or grenades. Each Select method deletes the current item of its weapon
 * group, then after a half-second Invoke adds the new item and flips that group's ON/OFF buttons.
 * Shared state lives in the static LobbyInventory shop records and in EndGrenades, which carries a
 * count from SelectBazooka to SelectGrenadeItself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

	/// <summary>
	/// Each weapon has an ON and an OFF button object that the code sets as a pair: ON for the
	/// weapon marked Selected in its group, OFF for the others. The Unselect methods and the Select
	/// callbacks flip them.
	/// </summary>
	public GameObject AK47ButtonON;
	public GameObject AK47ButtonOFF;

	public GameObject AKSUButtonON;
	public GameObject AKSUButtonOFF;

	public GameObject AK47ModButtonON;
	public GameObject AK47ModButtonOFF;

	public GameObject GlockButtonON;
	public GameObject GlockButtonOFF;

	public GameObject MP5ButtonON;
	public GameObject MP5ButtonOFF;


	public GameObject MP5ModButtonON;
	public GameObject MP5ModButtonOFF;

	public GameObject SniperButtonON;
	public GameObject SniperButtonOFF;

	public GameObject SWDButtonON;
	public GameObject SWDButtonOFF;

	/// <summary>
	/// Shown only while silver coins cover the grenade price, and made interactable again when a
	/// grenade purchase is delivered. This is separate from GrenadeButtonON and GrenadeButtonOFF
	/// below, which mark grenade selection.
	/// </summary>
	public GameObject GrenadeButton;

	public GameObject ShotgunButtonON;
	public GameObject ShotgunButtonOFF;

	public GameObject SpasButtonON;
	public GameObject SpasButtonOFF;

	public GameObject M14ButtonON;
	public GameObject M14ModButtonON;
	public GameObject M14ButtonOFF;
	public GameObject M14ModButtonOFF;

	public GameObject BerettaButtonON;
	public GameObject BerettaButtonOFF;

	public GameObject HatchetButtonON;
	public GameObject HatchetButtonOFF;

	public GameObject KnifeButtonON;
	public GameObject KnifeButtonOFF;

	public GameObject KarambitButtonON;
	public GameObject KarambitButtonOFF;

	public GameObject DesertEagleButtonON;
	public GameObject DesertEagleButtonOFF;

	public GameObject UZIButtonON;
	public GameObject UZIButtonOFF;

	public GameObject UZIModButtonON;
	public GameObject UZIModButtonOFF;

	public GameObject KatanaButtonOFF;
	public GameObject KatanaButtonON;

	public GameObject BazookaButtonON;
	public GameObject BazookaButtonOFF;

	/// <summary>
	/// Purchase buttons for ammo and blocks. ByItemItself re-enables them when a purchase is
	/// delivered. RecalculatePricesAndAbility hides the first two below 10 silver and the 200-block
	/// one below 1 gold.
	/// </summary>
	public GameObject PrimaryWeapoonAmmoButton;
	public GameObject ByBlocksButton;
	public GameObject By200BlocksButton;

	public GameObject GrenadeButtonON;
	public GameObject GrenadeButtonOFF;

	public GameObject FlyModeButtonON;
	public GameObject FlyModeButtonOFF;

	public GameObject ByAllAmmoButton;

	/// <summary>
	/// Whole shop entries, one per weapon or service, which RecalculatePricesAndAbility hides by
	/// mode and purchase state. Start hides FlyModeGO, SaveFileGO and By200BlocksGO outside Builder
	/// mode.
	/// </summary>
	public GameObject AK47GO;
	public GameObject AKSUGO;
	public GameObject AK47ModGO;
	public GameObject GlockGO;
	public GameObject BerettaGO;
	public GameObject DesertEagleGO;
	public GameObject HatchetGO;
	public GameObject KnifeGO;
	public GameObject MP5GO;
	public GameObject MP5ModGO;
	public GameObject SniperGO;
	public GameObject SWDGO;
	public GameObject ShotgunGO;
	public GameObject SpasGO;
	public GameObject M14GO;
	public GameObject M14ModGO;
	public GameObject KatanaGO;
	public GameObject UZIGO;
	public GameObject UZIModGO;
	public GameObject BazookaGO;
	public GameObject ByAmmoGO;
	public GameObject ByGrenadeGO;
	public GameObject FlyModeGO;
	public GameObject SaveFileGO;
	public GameObject By200BlocksGO;
	public GameObject SelectGrenadeGO;
	public GameObject ByBlocksGO;
	public GameObject KarambitGO;

	/// <summary>
	/// Replaced in Start with NewInventory.Instance, so any value set in the Inspector is
	/// overwritten. Every inventory add and delete in this class goes through it.
	/// </summary>
	public NewInventory MyInventory;

	public Text GrenadePrice;

	/// <summary>
	/// Name of the folder a builder map is saved to. Start fills it and SaveMapToFile reads it.
	/// </summary>
	public InputField Filename;

	/// <summary>
	/// Set in Start to the Shop that started last; it stays null until a Shop has started.
	/// </summary>
	public static Shop Instance{ get; private set; }

	/// <summary>
	/// Count of item 124 saved by SelectBazooka before explosives are cleared, so
	/// SelectGrenadeItself can add the same number back. As a ushort it holds at most 65535, and
	/// zero makes SelectGrenade do nothing.
	/// </summary>
	private ushort EndGrenades;

	/// <summary>
	/// The singleton and the inventory reference are set before HideShopPannel and
	/// UpdateGoldSilverCoins run, so methods called later on this object find both in place.
	/// </summary>
	void Start () {
		Instance=this;
		MyInventory=NewInventory.Instance;
		HideShopPannel();
		MyInventory.UpdateGoldSilverCoins();

		// Outside Builder mode the fly, save and 200-block entries are hidden for good. Because
		// By200BlocksGO is then inactive, RecalculatePricesAndAbility leaves By200BlocksButton
		// untouched.
		if(GameInfo.GameMode!="Builder"){
			FlyModeGO.SetActive(false);
			SaveFileGO.SetActive(false);
			By200BlocksGO.SetActive(false);
		}
		else if(GameInfo.GameMode=="Builder"){
			// Maps in this list get a random numeric suffix, so the default filename never matches
			// a name SaveMapToFile refuses. Random.Range with ints excludes the upper bound, so
			// the suffix runs from 1000 to 999999; for example "City" becomes "City52731". Any
			// other map keeps its own name as the filename.
			if(GameInfo.GameMap=="City" || 
			   GameInfo.GameMap=="Dusty" || 
			   GameInfo.GameMap=="SubZero" || 
			   GameInfo.GameMap=="Zero" || 
			   GameInfo.GameMap=="Zero32" || 
			   GameInfo.GameMap=="Zero40" || 
			   GameInfo.GameMap=="Zero56" || 
			   GameInfo.GameMap=="Zero64" || 
			   GameInfo.GameMap=="Zero72")
				Filename.text= GameInfo.GameMap+Random.Range(1000, 1000000);
			else Filename.text= GameInfo.GameMap;
		}
	}

	/// <summary>
	/// Saves the current world into a folder named by the filename field under the app's persistent
	/// data path. The exact names listed are refused and the call does nothing. The match is exact
	/// and case-sensitive, so "Zero32x" or "city" passes.
	/// </summary>
	public void SaveMapToFile(){
		if(Filename.text=="City"  ||
		   Filename.text=="Dusty" ||
		   Filename.text=="SubZero" ||
		   Filename.text=="Zero" ||
		   Filename.text=="Zero32" ||
		   Filename.text=="Zero40" ||
		   Filename.text=="Zero56" ||
		   Filename.text=="Zero64" ||
		   Filename.text=="Zero72")
			return;
		else{
			// The folder is created only when missing, so saving again under the same name writes
			// into the existing folder.
			if(!System.IO.Directory.Exists(Application.persistentDataPath+"/Maps/"+Filename.text))
			{
				System.IO.Directory.CreateDirectory(Application.persistentDataPath+"/Maps/"+Filename.text);
			}
			// The new WorldName is set first, then UpdateWorldPath and SaveWorld are called in
			// that order.
			Engine.WorldName = "/Maps/"+Filename.text;
			Engine.UpdateWorldPath();
			Engine.SaveWorld();
		}
	}

	/// <summary>
	/// Syncs the fly button to the player's current state without changing it: OFF is shown while
	/// free fly is off. Does nothing while no PlayerControl instance exists.
	/// </summary>
	public void RefreshFlyMode(){
		if(PlayerControl.Instance){
			if(PlayerControl.Instance.CheckFreeFly()){
				FlyModeButtonOFF.SetActive(false);
			}
			else {
				FlyModeButtonOFF.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Toggles free fly and sets the OFF button to match the new state in the same step. OFF
	/// appears right after fly is removed and hides right after it is set.
	/// </summary>
	public void ChangeFlyMode(){
		if(PlayerControl.Instance){
			if(PlayerControl.Instance.CheckFreeFly()){
				PlayerControl.Instance.RemoveFreeFly();
				FlyModeButtonOFF.SetActive(true);
			}
			else {
				PlayerControl.Instance.SetFreeFly();
				FlyModeButtonOFF.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Delivers a completed purchase by item code: 0 is ammo for the held weapon, 1 is ten blocks,
	/// 3 is a grenade or bazooka round, 4 is two hundred blocks and 5 is the gold all-ammo bundle.
	/// Any other code, including 2, does nothing. Each branch re-enables its purchase button before
	/// anything else.
	/// </summary>
	public void ByItemItself(ushort item){
		if(item == 0){
			PrimaryWeapoonAmmoButton.GetComponent<Button>().interactable=true;
			RecalculatePricesAndAbility();
			// The first active weapon model in this order decides the ammo. Firearms add one
			// MaxAmmo to TotalAmmo; for example, 30 reserve with MaxAmmo 30 becomes 60. An active
			// grenade or bazooka model goes through ByGrenadeItself instead. If no listed model is
			// active, no ammo is added, but the clip update and the 10-silver log still run.
			if(PlayerAnimation.Instance.RifleGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;	
			else if(PlayerAnimation.Instance.RifleModGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.M14GO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.M14ModGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.ShotgunGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;	
			//Spas
			else if(PlayerAnimation.Instance.ShotgunBlokyGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;	
			else if(PlayerAnimation.Instance.SniperGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;	
			else if(PlayerAnimation.Instance.MP5GO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.MP5ModGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.UZIGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.UZIModGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.PistolGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.PistolGlokGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.PistolDEGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.AKSUGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;
			else if(PlayerAnimation.Instance.SWDGO.activeSelf)
				PlayerControl.Instance.TotalAmmo+=PlayerControl.Instance.MaxAmmo;

			else if(PlayerAnimation.Instance.GrenadeGO.activeSelf)
				ByGrenadeItself();
			else if(PlayerAnimation.Instance.Bazooka.activeSelf)
				ByGrenadeItself();
			ReloadButton.Instance.UpdateClip();
			if(LevelAnalytics.Instance)
				LevelAnalytics.Instance.LogByAmmoSilver(10);
		}
		else if(item == 1){
			// Ten blocks are added: type 33 for the Terror player ID, type 28 otherwise. In
			// Builder mode the brush list is recalculated after the add when a Brush instance
			// exists.
			ByBlocksButton.GetComponent<Button>().interactable=true;
			RecalculatePricesAndAbility();
			if(GameInfo.PlayerID=="Terror")
				MyInventory.AddInventoryItem(33,10);//TerrorBlocks
			else MyInventory.AddInventoryItem(28,10);//WhiteBlocks
			if(GameInfo.GameMode == "Builder" && Brush.Instance)
				Brush.Instance.CalculateAvalBrushes(false);
		}
		else if(item == 3){
			// Unlike the ammo and block branches, this one does not call
			// RecalculatePricesAndAbility directly. ByGrenadeItself calls it after a bazooka
			// round, or after a successful grenade add.
			GrenadeButton.GetComponent<Button>().interactable=true;
			ByGrenadeItself();
			if(LevelAnalytics.Instance)
				LevelAnalytics.Instance.LogByGrenadeSilver(LobbyInventory.GrenadeShop.Price);
		}
		else if(item == 4){
			// By200Blocks made this button non-interactable, and it is enabled again here once the
			// purchase is delivered.
			By200BlocksButton.GetComponent<Button>().interactable=true;
			RecalculatePricesAndAbility();
			if(GameInfo.PlayerID=="Terror")
				MyInventory.AddInventoryItem(33,200);
			else MyInventory.AddInventoryItem(28,200);
			if(GameInfo.GameMode == "Builder" && Brush.Instance)
				Brush.Instance.CalculateAvalBrushes(false);
		}
		else if(item == 5){
			// Zombie games get 3 of item 137 and 45 of item 33 instead of ammo. Other modes get
			// one item 124; all ammo is then refilled, and the clip is reloaded and redrawn, in
			// that order.
			SetActiveByAllAmmoButton();
			RecalculatePricesAndAbility();
			if(GameInfo.Zombie){
				MyInventory.AddInventoryItem(137,3);
				MyInventory.AddInventoryItem(33,45);
			}
			else{
				MyInventory.AddInventoryItem(124,1);
				LobbyInventory.AddAllAmmo();
				ReloadButton.Instance.LoadAmmo();
				ReloadButton.Instance.UpdateClip();
			}	
			if(LevelAnalytics.Instance)
				LevelAnalytics.Instance.LogByAmmoInGameInGold();
		}
	}

	/// <summary>
	/// The panel is hidden by scaling it to zero, so its object stays active even while hidden.
	/// Showing it recalculates the entries so they match current coins and purchases.
	/// </summary>
	public void ShowShopPannel(){
		GameUI.Instance.ShopPanelGO.transform.localScale = Vector3.one;
		RecalculatePricesAndAbility();
	}

	/// <summary>
	/// Called from Start, so the panel begins hidden.
	/// </summary>
	public void HideShopPannel(){
		GameUI.Instance.ShopPanelGO.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Only the bazooka is reset here. Grenade selection is switched inside SelectBazookaItself and
	/// SelectGrenadeItself.
	/// </summary>
	public void UnselectAllExplosItems(){
		LobbyInventory.BazookaShop.Selected=false;
		BazookaButtonON.SetActive(false);
		BazookaButtonOFF.SetActive(true);
	}

	/// <summary>
	/// Clears every pistol's Selected flag and shows every pistol OFF button, so a Select callback
	/// can then mark just one.
	/// </summary>
	public void UnselectAllSecondaryItems(){
		LobbyInventory.GlokShop.Selected=false;
		LobbyInventory.BerettaShop.Selected=false;
		LobbyInventory.DesertEagleShop.Selected=false;
		BerettaButtonON.SetActive(false);
		BerettaButtonOFF.SetActive(true);
		GlockButtonON.SetActive(false);
		GlockButtonOFF.SetActive(true);
		DesertEagleButtonON.SetActive(false);
		DesertEagleButtonOFF.SetActive(true);
	}

	/// <summary>
	/// The same reset for the four melee weapons: every flag is cleared and every OFF button shown.
	/// </summary>
	public void UnselectAllMeeleItems(){
		LobbyInventory.HatchetShop.Selected=false;
		LobbyInventory.KnifeShop.Selected=false;
		LobbyInventory.KatanaShop.Selected=false;
		LobbyInventory.KarambitShop.Selected=false;
		HatchetButtonON.SetActive(false);
		HatchetButtonOFF.SetActive(true);
		KnifeButtonON.SetActive(false);
		KnifeButtonOFF.SetActive(true);
		KarambitButtonON.SetActive(false);
		KarambitButtonOFF.SetActive(true);
		KatanaButtonON.SetActive(false);
		KatanaButtonOFF.SetActive(true);
	}

	/// <summary>
	/// The same reset for every primary weapon. ShotgunBlokyShop is the record paired with the Spas
	/// buttons, as in SelectSpasItself.
	/// </summary>
	public void UnselectAllItems(){
		LobbyInventory.AK47Shop.Selected=false;
		LobbyInventory.AKSUShop.Selected=false;
		LobbyInventory.M14Shop.Selected=false;
		LobbyInventory.MP5Shop.Selected=false;
		LobbyInventory.AK47ModShop.Selected=false;
		LobbyInventory.M14ModShop.Selected=false;
		LobbyInventory.MP5ModShop.Selected=false;
		LobbyInventory.SniperShop.Selected=false;
		LobbyInventory.SWDShop.Selected=false;
		LobbyInventory.ShotgunShop.Selected=false;
		LobbyInventory.ShotgunBlokyShop.Selected=false;
		LobbyInventory.UZIShop.Selected=false;
		LobbyInventory.UZIModShop.Selected=false;
	
		UZIButtonON.SetActive(false);
		UZIButtonOFF.SetActive(true);
		AK47ButtonON.SetActive(false);
		AK47ButtonOFF.SetActive(true);	
		AKSUButtonON.SetActive(false);
		AKSUButtonOFF.SetActive(true);	
		M14ButtonON.SetActive(false);
		M14ButtonOFF.SetActive(true);		
		MP5ButtonON.SetActive(false);
		MP5ButtonOFF.SetActive(true);
		UZIModButtonON.SetActive(false);
		UZIModButtonOFF.SetActive(true);
		AK47ModButtonON.SetActive(false);
		AK47ModButtonOFF.SetActive(true);
		M14ModButtonON.SetActive(false);
		M14ModButtonOFF.SetActive(true);
		MP5ModButtonON.SetActive(false);
		MP5ModButtonOFF.SetActive(true);
		SniperButtonON.SetActive(false);
		SniperButtonOFF.SetActive(true);
		SWDButtonON.SetActive(false);
		SWDButtonOFF.SetActive(true);
		ShotgunButtonON.SetActive(false);
		ShotgunButtonOFF.SetActive(true);
		SpasButtonON.SetActive(false);
		SpasButtonOFF.SetActive(true);
	}

	/// <summary>
	/// Brings the shop entries in line with mode, purchases and coins. It runs on show, in each
	/// Select, and after purchases. Weapon entries are only ever hidden here, never shown, so an
	/// entry hidden because it was not bought stays hidden unless other code activates it.
	/// </summary>
	public void RecalculatePricesAndAbility(){
		if(GameInfo.GameMode!="Builder" && !GameInfo.Zombie){
			if(!LobbyInventory.AK47Shop.Byed)
				AK47GO.SetActive(false);
			if(!LobbyInventory.AKSUShop.Byed)
				AKSUGO.SetActive(false);
			if(!LobbyInventory.MP5Shop.Byed)
				MP5GO.SetActive(false);
			if(!LobbyInventory.UZIShop.Byed)
				UZIGO.SetActive(false);
			if(!LobbyInventory.M14Shop.Byed)
				M14GO.SetActive(false);
			if(!LobbyInventory.AK47ModShop.Byed)
				AK47ModGO.SetActive(false);
			if(!LobbyInventory.MP5ModShop.Byed)
				MP5ModGO.SetActive(false);
			if(!LobbyInventory.UZIModShop.Byed)
				UZIModGO.SetActive(false);
			if(!LobbyInventory.M14ModShop.Byed)
				M14ModGO.SetActive(false);
			if(!LobbyInventory.ShotgunShop.Byed)
				ShotgunGO.SetActive(false);
			if(!LobbyInventory.ShotgunBlokyShop.Byed)
				SpasGO.SetActive(false);
			if(!LobbyInventory.SniperShop.Byed)
				SniperGO.SetActive(false);
			if(!LobbyInventory.SWDShop.Byed)
				SWDGO.SetActive(false);
			if(!LobbyInventory.KnifeShop.Byed)
				KnifeGO.SetActive(false);
			if(!LobbyInventory.KarambitShop.Byed)
				KarambitGO.SetActive(false);
			if(!LobbyInventory.HatchetShop.Byed)
				HatchetGO.SetActive(false);
			if(!LobbyInventory.KatanaShop.Byed)
				KatanaGO.SetActive(false);
			if(!LobbyInventory.BerettaShop.Byed)
				BerettaGO.SetActive(false);
			if(!LobbyInventory.GlokShop.Byed)
				GlockGO.SetActive(false);
			if(!LobbyInventory.DesertEagleShop.Byed)
				DesertEagleGO.SetActive(false);
			if(!LobbyInventory.BazookaShop.Byed)
				BazookaGO.SetActive(false);
			// Infection mode hides the block purchase on top of the normal rules.
			if(GameInfo.GameMode == "Infection")
				ByBlocksGO.SetActive(false);
			// The grenade button is shown exactly when silver covers the price: with a price of
			// 40, 39 silver hides it and 40 shows it.
			if(LobbyInventory.SilverCoins<LobbyInventory.GrenadeShop.Price)
				GrenadeButton.SetActive(false);
			if(LobbyInventory.SilverCoins>=LobbyInventory.GrenadeShop.Price)
				GrenadeButton.SetActive(true);
			// One or more gold enables the all-ammo button; zero gold dims and disables it.
			if(LobbyInventory.GoldCoins>=1)
				SetActiveByAllAmmoButton();
			else SetInActiveByAllAmmoButton();

			// The price is zero-padded to five digits, so 40 shows as "00040". The text is skipped
			// when no label is assigned.
			if(GrenadePrice)
				GrenadePrice.text=LobbyInventory.GrenadeShop.Price.ToString("00000");			
		}
		else if(GameInfo.GameMode == "Builder" || GameInfo.Zombie){
			AK47GO.SetActive(false);
			AKSUGO.SetActive(false);
			MP5GO.SetActive(false);
			UZIGO.SetActive(false);
			M14GO.SetActive(false);
			AK47ModGO.SetActive(false);
			MP5ModGO.SetActive(false);
			UZIModGO.SetActive(false);
			M14ModGO.SetActive(false);
			ShotgunGO.SetActive(false);
			SpasGO.SetActive(false);
			SniperGO.SetActive(false);
			KnifeGO.SetActive(false);
			HatchetGO.SetActive(false);
			KatanaGO.SetActive(false);
			BerettaGO.SetActive(false);
			GlockGO.SetActive(false);
			DesertEagleGO.SetActive(false);
			BazookaGO.SetActive(false);
			ByAmmoGO.SetActive(false);
			ByGrenadeGO.SetActive(false);
			SelectGrenadeGO.SetActive(false);
			ByBlocksGO.SetActive(true);
			SWDGO.SetActive(false);
			KarambitGO.SetActive(false);
		}
		// This check runs in every mode. Below 10 silver, the price ByAmmo and ByBlocks charge,
		// both buttons are hidden; at 10 or more they are shown.
		if(LobbyInventory.SilverCoins<10){
			PrimaryWeapoonAmmoButton.SetActive(false);
			ByBlocksButton.SetActive(false);
		}
		if(LobbyInventory.SilverCoins>=10){
			PrimaryWeapoonAmmoButton.SetActive(true);
			ByBlocksButton.SetActive(true);
		}
		// The 200-block button follows gold only while its entry exists and is active, which Start
		// allows only in Builder mode. Otherwise the button is left as it is.
		if(By200BlocksGO && By200BlocksGO.activeSelf && LobbyInventory.GoldCoins>=1){
			By200BlocksButton.SetActive(true);
		}
		else if(By200BlocksGO && By200BlocksGO.activeSelf && LobbyInventory.GoldCoins<1){
			By200BlocksButton.SetActive(false);
		}
	}

	/// <summary>
	/// Every weapon below follows the same pattern: delete the current items of the weapon's group,
	/// refresh the shop, start hiding the held weapons, then run the private ...Itself method after
	/// 0.5 seconds. Invoke finds that method by its string name, so renaming a callback without
	/// updating the string leaves the selection undone, with no compile error.
	/// </summary>
	public void SelectGlock(){
		MyInventory.DeleteSecondaryGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectGlockItself",0.5f);
	}
	/// <summary>
	/// Runs after the delay. Only if the inventory accepts item 119 does it unselect the other
	/// pistols, mark the Glock, swap its buttons and show the pistol. If the add fails, the earlier
	/// deletion stands and no pistol is marked.
	/// </summary>
	private void SelectGlockItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(119,1)){
			UnselectAllSecondaryItems();
			LobbyInventory.GlokShop.Selected=true;
			GlockButtonON.SetActive(true);
			GlockButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowSecondaryWeapoon();
		}
	}

	public void SelectBeretta(){
		MyInventory.DeleteSecondaryGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectBerettaItself",0.5f);
	}
	private void SelectBerettaItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(121,1)){
			UnselectAllSecondaryItems();
			LobbyInventory.BerettaShop.Selected=true;
			BerettaButtonON.SetActive(true);
			BerettaButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowSecondaryWeapoon();
		}
	}

	public void SelectDesertEagle(){
		MyInventory.DeleteSecondaryGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectDesertEagleItself",0.5f);
	}

	private void SelectDesertEagleItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(115,1)){
			UnselectAllSecondaryItems();
			LobbyInventory.DesertEagleShop.Selected=true;
			DesertEagleButtonON.SetActive(true);
			DesertEagleButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowSecondaryWeapoon();
		}
	}

	/// <summary>
	/// Melee version of the pattern: DeleteMeeleFromInventory, then UnselectAllMeeleItems and
	/// ShowMeele in the callback.
	/// </summary>
	public void SelectKnife(){
		MyInventory.DeleteMeeleFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectKnifeItself",0.5f);
	}
	private void SelectKnifeItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(125,1)){
			UnselectAllMeeleItems();
			LobbyInventory.KnifeShop.Selected=true;
			KnifeButtonON.SetActive(true);
			KnifeButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowMeele();
		}
	}

	public void SelectHatchet(){
		MyInventory.DeleteMeeleFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectHatchetItself",0.5f);
	}
	private void SelectHatchetItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(116,1)){
			UnselectAllMeeleItems();
			LobbyInventory.HatchetShop.Selected=true;
			HatchetButtonON.SetActive(true);
			HatchetButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowMeele();
		}
	}

	public void SelectKarambit(){
		MyInventory.DeleteMeeleFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectKarambitItself",0.5f);
	}
	private void SelectKarambitItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(140,1)){
			UnselectAllMeeleItems();
			LobbyInventory.KarambitShop.Selected=true;
			KarambitButtonON.SetActive(true);
			KarambitButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowMeele();
		}
	}

	public void SelectKatana(){
		MyInventory.DeleteMeeleFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectKatanaItself",0.5f);
	}
	private void SelectKatanaItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(113,1)){
			UnselectAllMeeleItems();
			LobbyInventory.KatanaShop.Selected=true;
			KatanaButtonON.SetActive(true);
			KatanaButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowMeele();
		}
	}

	/// <summary>
	/// Primary version of the pattern: DeleteMainGunsFromInventory empties the main slot, and the
	/// callback clears every primary flag with UnselectAllItems before ShowPrimaryWeapoon.
	/// </summary>
	public void SelectShotgun(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectShotgunItself",0.5f);
	}
	private void SelectShotgunItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(122,1)){
			UnselectAllItems();
			LobbyInventory.ShotgunShop.Selected=true;
			ShotgunButtonON.SetActive(true);
			ShotgunButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}

	public void SelectM14(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectM14Itself",0.5f);
	}
	private void SelectM14Itself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(118,1)){
			UnselectAllItems();
			LobbyInventory.M14Shop.Selected=true;
			M14ButtonON.SetActive(true);
			M14ButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}

	public void SelectAKSU(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectAKSUItself",0.5f);
	}
	private void SelectAKSUItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(138,1)){
			UnselectAllItems();
			LobbyInventory.AKSUShop.Selected=true;
			AKSUButtonON.SetActive(true);
			AKSUButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}

	public void SelectSWD(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectSWDItself",0.5f);
	}
	private void SelectSWDItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(139,1)){
			UnselectAllItems();
			LobbyInventory.SWDShop.Selected=true;
			SWDButtonON.SetActive(true);
			SWDButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}

	public void SelectM14Mod(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectM14ModItself",0.5f);
	}
	private void SelectM14ModItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(133,1)){
			UnselectAllItems();
			LobbyInventory.M14ModShop.Selected=true;
			M14ModButtonON.SetActive(true);
			M14ModButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}

	public void SelectMP5(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectMP5Itself",0.5f);
	}
	private void SelectMP5Itself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(126,1)){
			UnselectAllItems();
			LobbyInventory.MP5Shop.Selected=true;
			MP5ButtonON.SetActive(true);
			MP5ButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}				
	}

	public void SelectMP5Mod(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectMP5ModItself",0.5f);
	}
	private void SelectMP5ModItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(134,1)){
			UnselectAllItems();
			LobbyInventory.MP5ModShop.Selected=true;
			MP5ModButtonON.SetActive(true);
			MP5ModButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}		
	}

	public void SelectUZI(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectUZIItself",0.5f);
	}
	private void SelectUZIItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(114,1)){
			UnselectAllItems();
			LobbyInventory.UZIShop.Selected=true;
			UZIButtonON.SetActive(true);
			UZIButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}				
	}

	public void SelectUZIMod(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectUZIModItself",0.5f);
	}
	private void SelectUZIModItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(135,1)){
			UnselectAllItems();
			LobbyInventory.UZIModShop.Selected=true;
			UZIModButtonON.SetActive(true);
			UZIModButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}		
	}



	public void SelectAK47(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectAK47Itself",0.5f);
	}
	private void SelectAK47Itself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(120,1)){
			UnselectAllItems();
			LobbyInventory.AK47Shop.Selected=true;
			AK47ButtonON.SetActive(true);
			AK47ButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}
	public void SelectAK47Mod(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectAK47ModItself",0.5f);
	}
	private void SelectAK47ModItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(132,1)){
			UnselectAllItems();
			LobbyInventory.AK47ModShop.Selected=true;
			AK47ModButtonON.SetActive(true);
			AK47ModButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}
	public void SelectSpas(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectSpasItself",0.5f);
	}
	private void SelectSpasItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(117,1)){
			UnselectAllItems();
			// The Spas marks ShotgunBlokyShop, the record ByItemItself's Spas branch and
			// UnselectAllItems pair with the Spas buttons.
			LobbyInventory.ShotgunBlokyShop.Selected=true;
			SpasButtonON.SetActive(true);
			SpasButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}
	public void SelectSniper(){
		MyInventory.DeleteMainGunsFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectSniperItself",0.5f);
	}
	private void SelectSniperItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(123,1)){
			UnselectAllItems();
			LobbyInventory.SniperShop.Selected=true;
			SniperButtonON.SetActive(true);
			SniperButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowPrimaryWeapoon();
		}
	}
	public void SelectBazooka(){
		// The count of item 124 is read before DeleteExplosFromInventory removes it, so that same
		// number can be returned when the grenade is picked again.
		EndGrenades = MyInventory.GetQantityItems(124);
		MyInventory.DeleteExplosFromInventory();
		RecalculatePricesAndAbility();
		PlayerAnimation.Instance.HideSelectedWeapoons();
		Invoke("SelectBazookaItself",0.5f);
	}
	private void SelectBazookaItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		if(MyInventory.AddInventoryItem(131,1)){
			// Selecting the bazooka deselects the grenade and swaps both button pairs in one step,
			// without calling UnselectAllExplosItems.
			LobbyInventory.BazookaShop.Selected=true;
			LobbyInventory.GrenadeShop.Selected=false;
			BazookaButtonON.SetActive(true);
			BazookaButtonOFF.SetActive(false);
			GrenadeButtonON.SetActive(false);
			GrenadeButtonOFF.SetActive(true);
			PlayerAnimation.Instance.ShowExplosiv();

		}
	}
	public void SelectGrenade(){
		// Acts only when a bazooka switch saved a nonzero count. Before any bazooka was chosen, or
		// after the saved count was handed back, the call does nothing.
		if(EndGrenades>0){
			MyInventory.DeleteExplosFromInventory();
			RecalculatePricesAndAbility();
			PlayerAnimation.Instance.HideSelectedWeapoons();
			Invoke("SelectGrenadeItself",0.5f);
		}
	}

	private void SelectGrenadeItself(){
		PlayerAnimation.Instance.DisableSelectedWeapoon();
		// The saved count is given back in one add, once: it is then cleared, so selecting the
		// grenade again keeps the grenades in hand. If the add fails, the selection state and
		// buttons stay as they were.
		if(MyInventory.AddInventoryItem(124,EndGrenades)){
			EndGrenades=0;
			// Selecting a grenade deselects the bazooka but leaves the primary weapon alone.
			LobbyInventory.BazookaShop.Selected=false;
			LobbyInventory.GrenadeShop.Selected=true;
			BazookaButtonON.SetActive(false);
			BazookaButtonOFF.SetActive(true);
			GrenadeButtonON.SetActive(true);
			GrenadeButtonOFF.SetActive(false);
			PlayerAnimation.Instance.ShowExplosiv();
		}
	}

	public void ByAmmo(){
		// Price 10 with item code 0, the code that ByItemItself's ammo branch handles. The same 10
		// is the silver threshold used in RecalculatePricesAndAbility.
		StartCoroutine(PShop.Instance.ByItemInGame(10,0));
	}
	
	public void ByBlocks(){
		// Same price of 10 with code 1, the ten-block branch of ByItemItself.
		StartCoroutine(PShop.Instance.ByItemInGame(10,1));
	}
	public void By200Blocks(){
		// Charges 1 gold with code 4. The button is made non-interactable at once, so it cannot be
		// pressed again until ByItemItself's code-4 branch enables it.
		PShop.Instance.ByItemInShopGoldInGame(1,4);
		By200BlocksButton.GetComponent<Button>().interactable=false;
	}
	
	public void ByAllAmmo(){
		// Works only while the player is alive. It charges 1 gold with code 5 and disables the
		// button, which ByItemItself's code-5 branch enables again.
		if(PlayerControl.Instance.Life>0){
			PShop.Instance.ByItemInShopGoldInGame(1,5);
			SetInActiveByAllAmmoButton();
		}
	}

	/// <summary>
	/// Restores the button and tints every Image on it and its active children to opaque white.
	/// </summary>
	public void SetActiveByAllAmmoButton(){
		ByAllAmmoButton.GetComponent<Button>().interactable=true;
		Image[] Images = ByAllAmmoButton.GetComponentsInChildren<Image>();
		foreach (Image imag in Images){
			imag.color=Color.white;
		}
	}
	
	/// <summary>
	/// Disabled look: the same images at half alpha, white with alpha 0.5.
	/// </summary>
	public void SetInActiveByAllAmmoButton(){
		ByAllAmmoButton.GetComponent<Button>().interactable=false;
		Image[] Images = ByAllAmmoButton.GetComponentsInChildren<Image>();
		foreach (Image imag in Images){
			imag.color=new Color(1.0f,1.0f,1.0f,0.5f);
		}
	}
	
	public void ByGrenade(){
		// The price argument is evaluated before the doubling below, so this purchase pays the
		// current price. Below 160 the price doubles, otherwise it is set to 160: 40 becomes 80,
		// then 160, then stays 160; 100 becomes 200 and then 160 on the next purchase.
		StartCoroutine(PShop.Instance.ByItemInGame(LobbyInventory.GrenadeShop.Price,3));
		if(LobbyInventory.GrenadeShop.Price<160)
			LobbyInventory.GrenadeShop.Price*=2;
		else LobbyInventory.GrenadeShop.Price=160;
	}

	/// <summary>
	/// Without the bazooka selected, one item 124 is added, and the shop is refreshed only if the
	/// add succeeds. With the bazooka selected, the round goes to both the bazooka record's
	/// TotalAmmo and the player's TotalAmmo, so the two counts rise together; coins, shop and clip
	/// are then refreshed.
	/// </summary>
	public void ByGrenadeItself(){
		if(!LobbyInventory.BazookaShop.Selected){
			if (MyInventory.AddInventoryItem(124,1))
	        {
				RecalculatePricesAndAbility();
			}
		}
		else{
			LobbyInventory.BazookaShop.TotalAmmo+=1;
			PlayerControl.Instance.TotalAmmo+=1;
			MyInventory.UpdateGoldSilverCoins();
			RecalculatePricesAndAbility();
			ReloadButton.Instance.UpdateClip();
		}
	}
}
