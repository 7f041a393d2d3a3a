/*
 * Builds and refreshes the in-match leaderboard, and runs the options window with its
 * look-sensitivity slider. ShapeOptionsLidboard reads player lists from PhotonServer.Instance. In
 * any mode other than DM it writes a header row for each side through AddDescription, then one row
 * per player through AddNewEntry; in DM every player is added on the Contra side and no header is
 * written. Rows are GameObjects named after the player, or "Terror"/"Contra" for headers, kept in
 * two lists and ordered inside ItemContainer by sibling index: Terror header, Terror players,
 * Contra header, Contra players. Start must run before the other methods, since it sets Instance,
 * ItemContainer and the header strings.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class OptionsGame : MonoBehaviour
{
	/// <summary>
	/// LinePrefab is instantiated for player rows and DescriptionPrefab for team header rows; both
	/// are parented under ItemContainer.
	/// </summary>
	public GameObject LinePrefab,DescriptionPrefab;
	/// <summary>
	/// Whatever is assigned here in the Inspector is replaced in Start by the first child of this
	/// object's first child.
	/// </summary>
	public GameObject ItemContainer;
	public Text OptionsLookSensevitySliderValue;
	public Slider OptionsLookSensevitySlider;
	
	private float MyTime;
	/// <summary>
	/// Rows currently shown for each side, player rows and the side's header mixed together,
	/// matched by GameObject name; AddNewEntry moves a row between the two lists when a player
	/// changes side.
	/// </summary>
	public List<GameObject> LeedItemsContras = new List<GameObject>();
	public List<GameObject> LeedItemsTerrors = new List<GameObject>();
	
	private int CountDown = 8;
	
	private string RedTeamWin, BlueTeamWin, RoundDraw, InfectionWin, SurvWin, ComandWin, PlayersText;
	
	/// <summary>
	/// Singleton handle other scripts use to reach the leaderboard; it stays null until this
	/// component's Start has run.
	/// </summary>
	public static OptionsGame Instance{get; private set;}
	
	void Start ()
	{
		// Assigned in Start rather than Awake, so code that runs before this Start still sees a
		// null Instance.
		OptionsGame.Instance = this;
	
		// Row parent is taken from the hierarchy, so the object needs a child that itself has a
		// child, or this line throws.
		ItemContainer = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
	
		// The window starts hidden, and this also starts LogIn's SetOptionsData coroutine, so
		// LogIn.Instance must already exist when this Start runs.
		HideOptionsWindow();
		
		/////////// Lang
			if(GameInfo.Lang == "RU")
			{
				// Header texts come from MenuLang for "RU" and "UA"; any other GameInfo.Lang value
				// uses the English literals below.
				this.RedTeamWin = MenuLang.RedTeamWinRU;
				
				this.BlueTeamWin = MenuLang.BlueTeamWinRU;
				
				this.RoundDraw = MenuLang.DrawRU;
				
				this.InfectionWin = MenuLang.InfectedWinRU;
				
				this.SurvWin = MenuLang.SurvWinRU;

				this.ComandWin = MenuLang.WinTextRU;
				
				PlayersText = MenuLang.PlayersTextRU;
			}
			else if(GameInfo.Lang == "UA")
			{
				this.RedTeamWin = MenuLang.ReadTeamWinUA;
				
				this.BlueTeamWin = MenuLang.BlueWinTeamUA;
				
				this.RoundDraw = MenuLang.DrawUA;
				
				this.InfectionWin = MenuLang.InfectedWinUA;
				
				this.SurvWin = MenuLang.SurvWinUA;

				this.ComandWin = MenuLang.WinTextUA;
				
				PlayersText = MenuLang.PlayersTextUA;
			}
			else
			{
				this.RedTeamWin = "Red Team";
				
				this.BlueTeamWin = "Blue Team";
				
				this.RoundDraw = "Round draw!";
				
				this.InfectionWin = "Infected";
				
				this.SurvWin = "Survivors";

				this.ComandWin = "Wins!";
			}
		/////////// /Lang
	}
	
	
	// нарисовать таблицу лидеров на игровом екране
	public void ShapeOptionsLidboard()
	{
		// обновляем данные об игроках
			PhotonServer.Instance.CreateAllPlayersLeedBoardForDM();
		// /обновляем данные об игроках
		
		// если режим дм
			if(GameInfo.GameMode == "DM")
			{
				// In DM every player is sent as "Contra", so rows get no team colour and only the
				// local player's row turns green.
				if(PhotonServer.Instance.AllLidPlayersDM.Count > 0)
				{
					for(int i = 0; i <= PhotonServer.Instance.AllLidPlayersDM.Count-1; i++)
					{
						AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra");
					}
				}
			}
		// /если режим дм
		// не режим дм
			else
			{
				// Infection, Zombie and Invasion label the Terror side with the infected text and
				// the Contra side with the survivors text; the other team modes use the red and
				// blue team texts.
				if(GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				{
					AddDescription("" + this.InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + this.PlayersText, "Terror");
				}
				else
				{
					AddDescription("" + this.RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + this.PlayersText, "Terror");
				}
				
				// Terror rows are added after the Terror header, and the Contra header placement
				// depends on LidPlayersTerror.Count, so the Terror side must be handled first.
				for(int i = 0; i <= PhotonServer.Instance.LidPlayersTerror.Count-1; i++)
				{
					AddNewEntry(PhotonServer.Instance.LidPlayersTerror[i].NamePlayer, PhotonServer.Instance.LidPlayersTerror[i].ScoreNum, PhotonServer.Instance.LidPlayersTerror[i].NumDeath, "Terror");
				}
				
				
				if(GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				{
					AddDescription("" + this.SurvWin + " - " + PhotonServer.Instance.GetNumContra() + this.PlayersText, "Contra");
				}
				else
				{
					AddDescription("" + this.BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + this.PlayersText, "Contra");
				}
				
				// Contra rows are placed after the Contra header, offset by the Terror count plus
				// the two header rows.
				for(int i = 0; i <= PhotonServer.Instance.LidPlayersContra.Count-1; i++)
				{
					
					AddNewEntry(PhotonServer.Instance.LidPlayersContra[i].NamePlayer, PhotonServer.Instance.LidPlayersContra[i].ScoreNum, PhotonServer.Instance.LidPlayersContra[i].NumDeath, "Contra");
				}
			}
		// /конец не режим дм
	}

// create Desctiption
	public void AddDescription(string Description, string ID)
	{
		// Header rows are looked up by the fixed names "Terror" and "Contra", so calling this
		// again reuses the existing row instead of creating another.
		if(ID == "Terror")
		{
			// если id имени есть то редактируем поля
				for(int i = 0; i <= LeedItemsTerrors.Count-1; i++)
				{
					if(LeedItemsTerrors[i].name == "Terror")
					{
						// The Terror header is kept at the top of the container.
						LeedItemsTerrors[i].transform.SetSiblingIndex(0);
						
						PushDescriptionInfo(LeedItemsTerrors[i], Description, ID);
						
						return;
					}
				}
			// / если id имени есть то редактируем поля
			
			// если id имени нет то создаем новый элемент
				LeedItemsTerrors.Add( Instantiate(this.DescriptionPrefab) );
				
				// The new header is named after its side so that later calls find it in the loop
				// above.
				LeedItemsTerrors[LeedItemsTerrors.Count - 1].name = "Terror";
				LeedItemsTerrors[LeedItemsTerrors.Count - 1].transform.SetParent(ItemContainer.transform, false);
				
				PushDescriptionInfo(LeedItemsTerrors[LeedItemsTerrors.Count - 1], Description, ID);
			// / если id имени нет то создаем новый элемент
		}
		else
		{
			// если id имени есть то редактируем поля
				for(int i = 0; i <= LeedItemsContras.Count-1; i++)
				{
					if(LeedItemsContras[i].name == "Contra")
					{
						// With 3 Terror players the Terror block occupies indices 0 to 3, so the
						// Contra header goes to 3 + 1 = 4.
						LeedItemsContras[i].transform.SetSiblingIndex(PhotonServer.Instance.LidPlayersTerror.Count + 1);
						
						PushDescriptionInfo(LeedItemsContras[i], Description, ID);
						
						return;
					}
				}
			// / если id имени есть то редактируем поля
			
			// если id имени нет то создаем новый элемент
				LeedItemsContras.Add( Instantiate(this.DescriptionPrefab) );
				
				LeedItemsContras[LeedItemsContras.Count - 1].name = "Contra";
				LeedItemsContras[LeedItemsContras.Count - 1].transform.SetParent(ItemContainer.transform, false);
				
				PushDescriptionInfo(LeedItemsContras[LeedItemsContras.Count - 1], Description, ID);
			// / если id имени нет то создаем новый элемент
		}
	}
	
	public void PushDescriptionInfo(GameObject LeedItem, string Description, string ID)
	{
		if(ID == "Terror")
		{
			// The header prefab keeps its text on the first child of its first child.
			LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = Description;
			
			// Red is applied to the Terror header only outside Infection, Zombie and Invasion;
			// otherwise the prefab's existing colour stays.
			if(ID == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Zombie" && GameInfo.GameMode != "Invasion")
			{
				LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
			}
			else if(ID == "Contra")
			{
				LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
			}
		}
		else
		{
			LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = Description;
			
			if(ID == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Zombie" && GameInfo.GameMode != "Invasion")
			{
				LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
			}
			else if(ID == "Contra")
			{
				LeedItem.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
			}
		}
	}
	
	// создать либо отредактировать поля таблици лидеров
	public void AddNewEntry(string NamePlayer, int ScoreNum, int NumDeath, string IDCommand)
	{
		// если id имени есть то редактируем поля
			for(int i = 0; i <= LeedItemsTerrors.Count-1; i++)
			{
				// Both lists are searched by object name. A row found in the other team's list
				// moves to the list that IDCommand names and is placed again from there.
				if(LeedItemsTerrors[i].name == NamePlayer)
				{
					if(IDCommand != "Terror") { LeedItemsContras.Add(LeedItemsTerrors[i]); LeedItemsTerrors.RemoveAt(i); AddNewEntry(NamePlayer, ScoreNum, NumDeath, IDCommand); return; }
					// The row is placed at the player's position in LidPlayersTerror plus one,
					// after the header; for example, index 2 goes to sibling 3. FindIndex returns
					// -1 for a name not in the list, which puts the row at 0.
					LeedItemsTerrors[i].transform.SetSiblingIndex(PhotonServer.Instance.LidPlayersTerror.FindIndex(name => name.NamePlayer == NamePlayer) + 1);
					
					// Existing Terror rows are refreshed with PushEntryTerrorInfo, which has no
					// Invasion branch, so the colour set when the row was created stays on its
					// Text.
					PushEntryTerrorInfo(LeedItemsTerrors[i], NamePlayer, ScoreNum, NumDeath, IDCommand);
					
					return;
				}
			}
			
			for(int i = 0; i <= LeedItemsContras.Count-1; i++)
			{
				if(LeedItemsContras[i].name == NamePlayer)
				{
					if(IDCommand == "Terror") { LeedItemsTerrors.Add(LeedItemsContras[i]); LeedItemsContras.RemoveAt(i); AddNewEntry(NamePlayer, ScoreNum, NumDeath, IDCommand); return; }
					// Contra position is list index + 1 + Terror count + 1; with 3 Terror players,
					// the first Contra player (index 0) goes to sibling 0 + 1 + 3 + 1 = 5, just
					// below the Contra header at 4.
					LeedItemsContras[i].transform.SetSiblingIndex(PhotonServer.Instance.LidPlayersContra.FindIndex(name => name.NamePlayer == NamePlayer) + 1 + PhotonServer.Instance.LidPlayersTerror.Count + 1);
					
					PushEntryItemInfo(LeedItemsContras[i], NamePlayer, ScoreNum, NumDeath, IDCommand);
					
					return;
				}
			}
		
		// если id имени нет то создаем новый элемент
			if(IDCommand == "Terror")
			{
				// A row is created only when neither list holds an object with this player's name;
				// the name is then set so the searches above find it next time.
				LeedItemsTerrors.Add( Instantiate(this.LinePrefab) );
				
				LeedItemsTerrors[LeedItemsTerrors.Count - 1].name = NamePlayer;
				LeedItemsTerrors[LeedItemsTerrors.Count - 1].transform.SetParent(ItemContainer.transform, false);
				LeedItemsTerrors[LeedItemsTerrors.Count - 1].transform.SetSiblingIndex(PhotonServer.Instance.LidPlayersTerror.FindIndex(name => name.NamePlayer == NamePlayer) + 1);
				
				PushEntryItemInfo(LeedItemsTerrors[LeedItemsTerrors.Count - 1], NamePlayer, ScoreNum, NumDeath, IDCommand);
			}
			else
			{
				LeedItemsContras.Add( Instantiate(this.LinePrefab) );
				
				LeedItemsContras[LeedItemsContras.Count - 1].name = NamePlayer;
				// SetParent with false keeps the prefab's local layout values instead of
				// preserving its world position.
				LeedItemsContras[LeedItemsContras.Count - 1].transform.SetParent(ItemContainer.transform, false);
				LeedItemsContras[LeedItemsContras.Count - 1].transform.SetSiblingIndex(PhotonServer.Instance.LidPlayersContra.FindIndex(name => name.NamePlayer == NamePlayer) + 1 + PhotonServer.Instance.LidPlayersTerror.Count + 1);
				
				PushEntryItemInfo(LeedItemsContras[LeedItemsContras.Count - 1], NamePlayer, ScoreNum, NumDeath, IDCommand);
			}
		// /если id имени нет то создаем новый элемент
	}
	
	// добавление новой строки про игроков для комманды террористов
	public void PushEntryTerrorInfo(GameObject Item, string NamePlayer, int ScoreNum, int NumDeath, string IDCommand)
	{
		// Row layout: under the first child, children 0, 1 and 2 hold the name, score and death
		// Text; children 3 and 4 are hidden on every refresh.
		Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = NamePlayer;
		Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = ScoreNum.ToString();
		Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().text = NumDeath.ToString();
		Item.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.SetActive(false);
		Item.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
		
		
		// если строка твоя  <<<<<<<<<===================
			if(GameInfo.PlayerName == NamePlayer)
			{
				// The local player's row, matched by GameInfo.PlayerName, is green regardless of
				// side or mode.
				Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.green;
				Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.green;
				Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.green;
			}
			
			else
			{
				if(IDCommand == "Terror" )
				{
					// Red is applied only in TDM and Classic; in other modes a Terror row keeps
					// its current colour.
					if(GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic")
					{
						Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
						Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.red;
						Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.red;
					}
				}
				
				else
				{
					// Blue marks Contra rows in every mode except DM.
					if(GameInfo.GameMode != "DM" && IDCommand == "Contra")
					{
						Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
						Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.blue;
						Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.blue;
					}
				}
			}
		// / если строка твоя <<<<<<<<<==================
	}
	
	// добавление новой строки про игроков для комманды вонов или наёмников
	public void PushEntryItemInfo(GameObject Item, string NamePlayer, int ScoreNum, int NumDeath, string IDCommand)
	{
		// Same field and colour rules as PushEntryTerrorInfo, plus a custom colour for Terror rows
		// in Invasion; AddNewEntry uses it for every new row and for refreshing Contra rows.
		Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = NamePlayer;
		Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = ScoreNum.ToString();
		Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().text = NumDeath.ToString();
		Item.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.SetActive(false);
		Item.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
		
		
		if(GameInfo.PlayerName == NamePlayer)
		{
			Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.green;
			Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.green;
			Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.green;
		}
		
		else
		{
			if(IDCommand == "Terror" )
			{
				if(GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic")
				{
					Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
					Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.red;
					Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.red;
				}
				else if(GameInfo.GameMode == "Invasion")
				{
					// Invasion Terror rows get this fixed RGB colour on all three Text fields.
					Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(0.99f, 0.81f, 0.27f);
					Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = new Color(0.99f, 0.81f, 0.27f);
					Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = new Color(0.99f, 0.81f, 0.27f);
				}
			}
			
			else
			{
				if(GameInfo.GameMode != "DM" && IDCommand == "Contra")
				{
					Item.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
					Item.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.blue;
					Item.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.blue;
				}
			}
		}
	}
	
	// удалить строку по имени игрока
	public void DeleteEntry(string NamePlayer)
	{
		// Rows are matched by name in both lists, so this removes a player whichever side they are
		// on; each match is destroyed and dropped from its list.
		for(int i = 0; i <= LeedItemsTerrors.Count - 1; i++)
			if(NamePlayer == LeedItemsTerrors[i].name)
			{
				Destroy(LeedItemsTerrors[i]);
				LeedItemsTerrors.RemoveAt(i);
			}
			
		for(int i = 0; i <= LeedItemsContras.Count - 1; i++)
			if(NamePlayer == LeedItemsContras[i].name)
			{
				Destroy(LeedItemsContras[i]);
				LeedItemsContras.RemoveAt(i);
			}
	}
	
	// показать окно с настройками
	public void ShowOptionsWindow()
	{
		// The window is shown and hidden by scale, so the object stays active and keeps its state
		// while hidden.
		transform.localScale = Vector3.one;
		
		// The slider and its label are synced from Options.MouseSensevity each time the window
		// opens.
		OptionsLookSensevitySlider.value = Options.MouseSensevity;
		OptionsLookSensevitySliderValue.text = Options.MouseSensevity.ToString();
	}
	
	public void ChangeSensetive()
	{
		// Meant as the slider's change handler: the value is stored in Options first, then pushed
		// to the live input so it takes effect at once.
		Options.MouseSensevity = OptionsLookSensevitySlider.value;
		OptionsLookSensevitySliderValue.text = OptionsLookSensevitySlider.value.ToString();
		
		if(vp_FPInputMobile.Instance != null)
		{
			// The same sensitivity is used for both look axes; the input and zoom singletons may
			// be absent, so each use is guarded against null.
			vp_FPInputMobile.Instance.MouseLookSensitivity.x = Options.MouseSensevity;
		}
		if(vp_FPInputMobile.Instance != null)
		{
			vp_FPInputMobile.Instance.MouseLookSensitivity.y = Options.MouseSensevity;
		}
		
		if(ZoomButton.Instance != null)
		{
			// Zoom rechecks its state after the change, as it may depend on look sensitivity.
			ZoomButton.Instance.CheckSniperOrZoom();
		}
	}
	
	// спрятать окно с
	public void HideOptionsWindow()
	{
		// Scale zero hides the window without deactivating the GameObject.
		transform.localScale = Vector3.zero;
		
		// Each hide, including the one in Start, runs LogIn's SetOptionsData coroutine, so a
		// changed sensitivity is passed on whenever the window closes.
		StartCoroutine(LogIn.Instance.SetOptionsData());
	}
	
	// выход в главное меню
	public void QuitGame()
	{
		// Leaving the match is handled entirely by GameInfo.Instance.
		GameInfo.Instance.QuitGame();
	}
	// /выход в главное меню
}
