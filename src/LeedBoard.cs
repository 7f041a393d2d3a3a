/*
 * Runs the end-of-round scoreboard. It is a singleton that starts hidden and counts down once per
 * second in Update; while the count is between 11 and 1 it shows itself, shows the winner text and
 * plays a one-time sound, and at zero it credits level coins, logs the round, and either hosts a
 * new room or flags an ad. ShapeLidboard fills the board on its own path: it picks the winner from
 * the respawn or win counters, then calls AddDescription for each team header and AddNewEntry for
 * each player row. AddNewEntry also credits the local player's coins. LeedPlayers holds one
 * player's stats and sorts by score, highest first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scoreboard and end-of-round countdown. Update reads the team counters, and ShapeLidboard reads
/// the PhotonServer player lists; both write into the same win panel and the same ItemContainer.
/// </summary>
public class LeedBoard : MonoBehaviour
{
	/// <summary>
	/// Time of the last countdown tick. Update fires a tick once Time.time is at least one second
	/// past it.
	/// </summary>
	private float MyTime;
	/// <summary>
	/// Seconds left, counted down one per tick. Starting at 12 means the first tick makes it 11,
	/// which already falls in the show range, so the board appears about one second after Awake.
	/// </summary>
	private int CountDown = 12;
	public Text TimerCountDownText;

	public GameObject LinePrefab;

	public GameObject DescriptionPrefab;
	public GameObject GoldRev;
	public GameObject ItemContainer;
	public GameObject LoadingEndGame;

	public AudioClip ContraWinSND;
	public AudioClip TerrorWinSND;
	public AudioClip ZombieWinSND;

	public AudioClip DrawSND;

	string RedTeamWin;
	string BlueTeamWin;
	string RoundDraw;
	string InfectionWin;
	string SurvWin;
	string ComandWin;
	string PlayersText;



 	/// <summary>
 	/// Set in every Awake, so the most recently woken board is the one other code reaches.
 	/// </summary>
 	public static LeedBoard Instance { get; private set; }

	private void Awake()
	{
		#region Description
		// Set before anything else, so other scripts can reach the board as soon as it exists.
		Instance = this;
		GoldRev.SetActive(false);
		// Looked up by object name, so it overrides the inspector field. Awake fails if no object
		// has that name.
		TimerCountDownText = GameObject.Find("TimerCountDownText").GetComponent<Text>();
		// Chooses the display strings once. Any language other than RU or UA gets the inline
		// English strings, and that branch does not assign PlayersText.
		if (GameInfo.Lang == "RU")
		{
			RedTeamWin = MenuLang.RedTeamWinRU;
			BlueTeamWin = MenuLang.BlueTeamWinRU;
			RoundDraw = MenuLang.DrawRU;
			InfectionWin = MenuLang.InfectedWinRU;
			SurvWin = MenuLang.SurvWinRU;
			ComandWin = MenuLang.WinTextRU;
			PlayersText = MenuLang.PlayersTextRU;
		}
		else if (GameInfo.Lang == "UA")
		{
			RedTeamWin = MenuLang.ReadTeamWinUA;
			BlueTeamWin = MenuLang.BlueWinTeamUA;
			RoundDraw = MenuLang.DrawUA;
			InfectionWin = MenuLang.InfectedWinUA;
			SurvWin = MenuLang.SurvWinUA;
			ComandWin = MenuLang.WinTextUA;
			PlayersText = MenuLang.PlayersTextUA;
		}
		else
		{
			RedTeamWin = "Red Team";
			BlueTeamWin = "Blue Team";
			RoundDraw = "Round draw!";
			InfectionWin = "Infected";
			SurvWin = "Survivors";
			ComandWin = " Wins!";
		}
		#endregion
		// Starts the one-second tick clock from the moment the board wakes.
		MyTime = Time.time;
		if (GameInfo.Lang == "RU") TimerCountDownText.text = MenuLang.NewGameStartedInRU + CountDown.ToString();
		else if (GameInfo.Lang == "UA")TimerCountDownText.text = MenuLang.NewGameStartedInUA + CountDown.ToString();
		else TimerCountDownText.text = "Return to Lobby in " + CountDown.ToString();
		// Overrides the inspector value with the first child of the first child; AddDescription
		// and AddNewEntry parent their rows to it.
		ItemContainer = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		// Zero scale hides the board, but the object stays active, so Update keeps counting.
		// Update restores scale one once the count enters the show range.
		transform.localScale = Vector3.zero;
		if (LoadingEndGame)	LoadingEndGame.SetActive(false);


	}



	private void Update()
	{
		// Everything below runs at most once per second; frames between ticks do nothing.
		if (Time.time >= MyTime + 1)
		{
			// On every tick, removes the team-choice object if one still exists, so it cannot show
			// over the board.
			if (ChooseComand.Instance) Destroy(ChooseComand.Instance.gameObject);
			
			CountDown--;
			MyTime = Time.time;


				// Show phase for counts 11 down to 1. The panel text is rewritten every tick, but
				// the sound is only started when the count is 10.
				if (CountDown < 12 && CountDown > 0)
				{
					// In TDM the winner is the side with the higher RespawnTerror or RespawnContra
					// value; Terror maps to the red team and equal values are a draw.
					if (GameInfo.GameMode == "TDM")
					{
						transform.localScale = Vector3.one;
						if (TeamRespawn.Instance.RespawnTerror == TeamRespawn.Instance.RespawnContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;
							if (CountDown == 10)
							{
								// Volume is forced to full only when sound is enabled in options,
								// so the win sound stays audible after any earlier muting.
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = DrawSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else if (TeamRespawn.Instance.RespawnTerror > TeamRespawn.Instance.RespawnContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RedTeamWin + ComandWin;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = TerrorWinSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = BlueTeamWin + ComandWin;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = ContraWinSND;
								GetComponent<AudioSource>().Play();
							}
						}
						// Turns off the local player's movement controller while the result is
						// shown.
						if (PlayerControl.Instance) PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
					}
					else if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
					{
						transform.localScale = Vector3.one;
						if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = DrawSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = InfectionWin + ComandWin;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = ZombieWinSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = SurvWin + ComandWin;
						}
						if(PlayerControl.Instance)PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
					}
					else if (GameInfo.GameMode == "Classic")
					{
						transform.localScale = Vector3.one;
						if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RoundDraw;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = DrawSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = RedTeamWin + ComandWin;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = TerrorWinSND;
								GetComponent<AudioSource>().Play();
							}
						}
						else
						{
							GameUI.Instance.CommandWinPanelGO.SetActive(true);
							GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = BlueTeamWin + ComandWin;
							if (CountDown == 10)
							{
								if (Options.SoundOn) AudioListener.volume = 1.0f;
								GetComponent<AudioSource>().clip = ContraWinSND;
								GetComponent<AudioSource>().Play();
							}
						}
						if (PlayerControl.Instance) PlayerControl.Instance.gameObject.GetComponent<vp_FPController>().enabled = false;
					}
					else
					{
						// Any other mode, DM included, only shows the board here; its winner text
						// comes from ShapeLidboard.
						transform.localScale = Vector3.one;
					}
					// Updates the countdown label each tick with the localized prefix, so the
					// number shown is the remaining seconds.
					if (GameInfo.Lang == "RU") TimerCountDownText.text = MenuLang.NewGameStartedInRU + CountDown.ToString();
					else if (GameInfo.Lang == "UA") TimerCountDownText.text = MenuLang.NewGameStartedInUA + CountDown.ToString();
					else TimerCountDownText.text = "New game started in  " + CountDown.ToString();
					// On the client that was master, 10 jumps to 6 after its sound, so its wait is four seconds
					// shorter than on the other clients.
					if (CountDown == 10 && GameInfo.WasMaster) CountDown = 6;
				}
				else if(CountDown <= 0)
				{

					if (LevelAnalytics.Instance) LevelAnalytics.Instance.LogEndRoundOnMap(GameInfo.GameMap, GameInfo.GameMode);
					if (LevelAnalytics.Instance) LevelAnalytics.Instance.LogGetSilver(LobbyInventory.LevelSilverCoins, GameInfo.GameMap);
					if(LogIn.Instance) StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());
					// Pushes the next tick about 201 seconds away. With CountDown set to 20, later
					// ticks then pass 19 to 12 with no effect before the show phase could run
					// again.
					MyTime = Time.time + 200;
					// Level coins are credited to the shop and then zeroed. The order matters:
					// zeroing first would credit nothing.
					LobbyInventory.AddAllAmmo();
					if (PShop.Instance) PShop.Instance.AddSilverCoins(LobbyInventory.LevelSilverCoins);
					LobbyInventory.LevelSilverCoins = 0;
					CountDown = 20;
					if (PShop.Instance) PShop.Instance.AddToUserData(DataType.TotalRounds, 1);
					if (LoadingEndGame)LoadingEndGame.SetActive(true);
                    // The client that was master clears the flag and creates a fresh room for
                    // itself. Every other client marks an ad to be shown and resets the zombie
                    // flag.
                    if (GameInfo.WasMaster)
                    {
                        GameInfo.WasMaster = false;
                        GameInfo.Instance.gameObject.GetComponent<vp_MPConnection>().CreateRandomOwnRoom();
                    }
                    else
                    {
                        Singleton<Advertiser>.Instance.needToShow = true;
                        GameInfo.Zombie = false;
                        // Caches a non-skippable video only when none is loaded yet, so a cached
                        // ad is not requested again.
                        if (!AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO))
                        {
                            Singleton<Advertiser>.Instance.CasheNonSkipableADS();
                        }
                    }
                }
			 
		}	
	}
	/// <summary>
	/// Shows the coin popup with the given amount, for example "+65". GoldRev is destroyed 1.6
	/// seconds later, so the popup serves a single display.
	/// </summary>
	public void ShowSilverCoins(int Num)
	{
		GoldRev.SetActive(true);
		GoldRev.GetComponentInChildren<Text>().text = "+" + Num;
		Destroy(GoldRev, 1.6f);
	}
	/// <summary>
	/// Asks Photon to join any open room.
	/// </summary>
	public void DelayedJoinRoom()
	{
        PhotonNetwork.JoinRandomRoom();
	}
	/// <summary>
	/// A coroutine, so it must be run with StartCoroutine. It waits half a second, then wipes the
	/// world on the object tagged Engine.
	/// </summary>
	public IEnumerator WipeWorldOnServer()
    {
		yield return new WaitForSeconds(0.5f);
		GameObject.FindGameObjectWithTag("Engine").GetComponent<Engine>().WipeWorld();
    }
	/// <summary>
	/// Builds the board rows once per round. Team modes list the winning team first, each team with
	/// a coloured header. On a draw Terror comes first and both teams get the loser amount.
	/// </summary>
	public void ShapeLidboard()
	{
		// In DM, PhotonServer first builds the combined list; the row at index 0 is treated as the
		// winner, gets 500 base gold and is named in the win panel.
		if (GameInfo.GameMode == "DM")
		{
			Debug.Log("DM mode");
			PhotonServer.Instance.CreateAllPlayersLeedBoardForDM();
			for (int i = 0; i <= PhotonServer.Instance.AllLidPlayersDM.Count -1; i++)
			{
				if (i == 0)
				{
					AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra", 500);
					GameUI.Instance.CommandWinPanelGO.SetActive(true);
					GameUI.Instance.CommandWinPanelGO.transform.GetChild(0).GetComponent<Text>().text = PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer + " Wins!" ;
				}
				else
				{
					// Every other DM player gets 15 base gold. Each row is tagged Contra, but
					// AddNewEntry skips team colours in DM.
					AddNewEntry(PhotonServer.Instance.AllLidPlayersDM[i].NamePlayer, PhotonServer.Instance.AllLidPlayersDM[i].ScoreNum, PhotonServer.Instance.AllLidPlayersDM[i].NumDeath, "Contra", 15);
				}

			}
		}
		else
		{
			List<LeedPlayers> Terror = PhotonServer.Instance.LidPlayersTerror;
			List<LeedPlayers> Contra = PhotonServer.Instance.LidPlayersContra;

			// Base gold for TDM rewards, chosen by map. A map not listed here leaves both amounts
			// at 0. For example, Garden pays 40 to the winners and 20 to the losers.
			int WinnerGold = 0;
			int	LooserGold = 0;

			if (GameInfo.GameMap == "Dusty")	
			{
				WinnerGold = 25;
				LooserGold = 15;
			}
			else if (GameInfo.GameMap == "SubZero")
			{
				WinnerGold = 23;
				LooserGold = 12;
			}
			else if (GameInfo.GameMap == "Zero")
			{
				WinnerGold = 20;
				LooserGold = 10;
			}
			else if (GameInfo.GameMap == "2Towers")
			{
				WinnerGold = 20;
				LooserGold = 10;
			}
			else if (GameInfo.GameMap == "Oman")
			{
				WinnerGold = 20;
				LooserGold = 10;
			}
			else if (GameInfo.GameMap == "Assault")
			{
				WinnerGold = 20;
				LooserGold = 10;
			}
			else if (GameInfo.GameMap == "TheBridge")
			{
				WinnerGold = 20;
				LooserGold = 10;
			}
			else if (GameInfo.GameMap == "Garden")
			{
				WinnerGold = 40;
				LooserGold = 20;
			}
			
			// TDM decides the winner from the respawn counters, the same way Update does, so the
			// board order matches the panel text.
			if (GameInfo.GameMode == "TDM")
			{
				Debug.Log("TDM mode");
				if (TeamRespawn.Instance.RespawnTerror == TeamRespawn.Instance.RespawnContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					foreach(LeedPlayers lid in Terror)
					{
						AddNewEntry(lid.NamePlayer,lid.ScoreNum,lid.NumDeath, "Terror",LooserGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " +  PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					foreach (LeedPlayers lid in Contra)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Contra", LooserGold);
					}
				}
				else if (TeamRespawn.Instance.RespawnTerror > TeamRespawn.Instance.RespawnContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					for (int i = 0; i <= Terror.Count-1;i++)
					{
						AddNewEntry(Terror[i].NamePlayer, Terror[i].ScoreNum, Terror[i].NumDeath, "Terror", WinnerGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					foreach (LeedPlayers lid in Contra)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Contra", LooserGold);
					}
				}
				else if(TeamRespawn.Instance.RespawnTerror < TeamRespawn.Instance.RespawnContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					for (int i = 0; i <= Contra.Count - 1; i++)
					{
						AddNewEntry(Contra[i].NamePlayer, Contra[i].ScoreNum, Contra[i].NumDeath, "Contra", WinnerGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					foreach (LeedPlayers lid in Terror)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Terror", LooserGold);
					}
				}
				

			}
			else
			{
				// Non-TDM team modes ignore the map table. Infection, Zombie and Invasion pay 25
				// to winners and 10 to losers; any other mode pays 10 and 0, so a Classic loser
				// shows no gold unless the per-kill bonus adds some.
				int WINGold = 0;
				int LosGold = 0;
				if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				{
					WINGold = 25;
					LosGold = 10;
				}
				else
				{
					WINGold = 10;
					LosGold = 0;
				}
				Debug.Log("Classic or infection mode");
				// The winner comes from TeamWin, as in Update. Equal counters list Terror first
				// and give both teams the loser amount.
				if (TeamWin.Instance.WinTerror == TeamWin.Instance.WinContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					foreach (LeedPlayers lid in Terror)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Terror", LosGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					foreach (LeedPlayers lid in Contra)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Contra", LosGold);
					}
				}
				else if (TeamWin.Instance.WinTerror > TeamWin.Instance.WinContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					for (int i = 0; i <= Terror.Count - 1; i++)
					{
						AddNewEntry(Terror[i].NamePlayer, Terror[i].ScoreNum, Terror[i].NumDeath, "Terror", WINGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					foreach (LeedPlayers lid in Contra)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Contra", LosGold);
					}
				}
				else if (TeamWin.Instance.WinTerror < TeamWin.Instance.WinContra)
				{
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(SurvWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					else AddDescription(BlueTeamWin + " - " + PhotonServer.Instance.GetNumContra() + PlayersText, "Contra");
					for (int i = 0; i <= Contra.Count - 1; i++)
					{
						AddNewEntry(Contra[i].NamePlayer, Contra[i].ScoreNum, Contra[i].NumDeath, "Contra", WINGold);
					}
					if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") AddDescription(InfectionWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					else AddDescription(RedTeamWin + " - " + PhotonServer.Instance.GetNumTerror() + PlayersText, "Terror");
					foreach (LeedPlayers lid in Terror)
					{
						AddNewEntry(lid.NamePlayer, lid.ScoreNum, lid.NumDeath, "Terror", LosGold);
					}
				}


			}

		}
	}

	/// <summary>
	/// Adds a team header row under ItemContainer. Terror headers turn red except in infection-type
	/// modes, where they keep the prefab colour; Contra headers are always blue.
	/// </summary>
	public void AddDescription(string Description, string IDCommand)
	{
		GameObject line = Instantiate(DescriptionPrefab);
		// Passing false keeps the prefab's local layout under the container instead of preserving
		// its world position.
		line.transform.SetParent(ItemContainer.transform, false);
		line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = Description;
		if (IDCommand == "Terror" && GameInfo.GameMode != "Infection" && GameInfo.GameMode !="Zombie" && GameInfo.GameMode != "Invasion") line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
		else if (IDCommand == "Contra") line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
	}

	/// <summary>
	/// Shows one player row and works out the coins for it. For the local player, the gold shown
	/// is the base plus LevelSilverCoins, with no per-kill bonus; only the base is credited here, as
	/// the end of the round credits LevelSilverCoins. For example, a Dusty TDM win with 40 level
	/// coins credits 25 and shows 25 + 40 = 65 as "+    65".
	/// </summary>
	public void AddNewEntry(string NamePlayer, int ScoreNum, int NumDeath, string IDCommand, int NumGold)
	{
		// Only the local player's row, matched by name, credits coins and shows the popup. Other
		// rows only get a larger displayed number from the per-kill bonus.
		if (NamePlayer == GameInfo.PlayerName)
		{
			PShop.Instance.AddSilverCoins(NumGold);
			NumGold += LobbyInventory.LevelSilverCoins;
			ShowSilverCoins(NumGold);
		}
		else if (GameInfo.GameMode == "DM")
		{
			 // Per-kill bonus is the mode's rate times ScoreNum. With a rate of 2, a DM player
			 // with score 3 and base 15 shows 15 + 6 = 21.
			 NumGold += GameInfo.AddedCoinsKillDM * ScoreNum;
		}
		else if (GameInfo.GameMode == "Invasion")
		{
			NumGold += GameInfo.AddedCoinsKillInvasion * ScoreNum;
		}
		else if (GameInfo.GameMode == "Classic")
		{
			NumGold += GameInfo.AddedCoinsKillClassic * ScoreNum;
		}
		else
		{
			// TDM, Infection and Zombie, and any other mode not matched above, use the TDM rate.
			NumGold += GameInfo.AddedCoinsKillTDM * ScoreNum;
		}
		// Row layout: the first child holds name, score, deaths, gold text and, at index 4, a gold
		// element that is hidden when the total is zero.
		GameObject line = Instantiate(LinePrefab);
		line.transform.SetParent(ItemContainer.transform,false);
		line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = NamePlayer;
		line.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = ScoreNum.ToString();
		line.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().text = NumDeath.ToString();
		// A zero total shows a blank instead of "+ 0" and hides the fifth element of the row.
		if (NumGold != 0) { line.transform.GetChild(0).gameObject.transform.GetChild(3).GetComponent<Text>().text = "+    " + NumGold.ToString();} else 
		{
			line.transform.GetChild(0).gameObject.transform.GetChild(3).GetComponent<Text>().text = " ";
			line.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
		}
		// The local player's name, score and deaths are green whatever the team. The gold column
		// is never recoloured.
		if (GameInfo.PlayerName == NamePlayer)
		{
			line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.green;
			line.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.green;
			line.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.green;
		}
		else 
		{
			// Terror rows are red only in TDM and Classic; in infection-type modes they keep the
			// prefab colour. Contra rows are blue in any non-DM mode.
			if(IDCommand == "Terror" && (GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Classic"))
			{
				line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
				line.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.red;
				line.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.red;
			}
			else if (GameInfo.GameMode != "DM" && IDCommand == "Contra")
			{
				line.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.blue;
				line.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.blue;
				line.transform.GetChild(0).gameObject.transform.GetChild(2).GetComponent<Text>().color = Color.blue;
			}
		}

	}
}
/// <summary>
/// One player's stats as used by the board. It is serializable, so Unity can show and store its
/// fields.
/// </summary>
[System.Serializable]
public class LeedPlayers : System.IComparable<LeedPlayers>
{
	public string NamePlayer;
	public string IDPlayer;
	public string ID;
	public int ScoreNum;
	public int NumDeath;
	public int NumKilled;
	/// <summary>
	/// Not set by the constructor, so a new entry starts as false.
	/// </summary>
	public bool isDead;

	/// <summary>
	/// The parameter order is player id, id, name, score, deaths, kills, which differs from the
	/// field order above.
	/// </summary>
	public LeedPlayers(string IDPlayer1, string ID1, string NamePlayer1, int ScoreNum1, int NumDeath1, int NumKillled1)
	{
		NamePlayer = NamePlayer1;
		IDPlayer = IDPlayer1;
		ID = ID1;
		ScoreNum = ScoreNum1;
		NumDeath = NumDeath1;
		NumKilled = NumKillled1;
	}

	/// <summary>
	/// Sorts by score, highest first: a score of 5 against 8 gives 8 - 5 = 3, so this entry goes
	/// after the other. A null other returns 1, which places null before any entry.
	/// </summary>
	public int CompareTo(LeedPlayers other)
	{
		if (other == null)
		{
			return 1;
		}

		return other.ScoreNum - ScoreNum;
	}
}
