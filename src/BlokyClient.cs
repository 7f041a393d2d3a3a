/*
 * Client half of the multiplayer link: methods here send requests to the server through this
 * object's NetworkView with RPCMode.Server, and the [PunRPC] methods apply the server's replies to
 * the scene. Remote players are tracked as GameObjects tagged "Enemy" and named after their login.
 * The cached Enemies array is searched first and refreshed with FindGameObjectsWithTag only on a
 * miss, so lookups stay cheap. Most handlers act only in scene 1 (the map) or scene 0 (the lobby),
 * and most outgoing calls need Lobby.Instance for the local login and team ID. A heartbeat flag,
 * LivePacketsRecive, is flipped between LivePackets and SendLivePacket to detect a silent server.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

// A copy of the server but for the client side.
public class BlokyClient: MonoBehaviour {
	/// <summary>
	/// Prefab spawned by CreatePlayerItself for each remote player.
	/// </summary>
	public GameObject EnemyPrefab;
	/// <summary>
	/// Row prefab added to the lobby team panels in scene 0 by CreatePlayer.
	/// </summary>
	public GameObject Lobby3Item;

	/// <summary>
	/// Cached result of FindGameObjectsWithTag("Enemy"). It can hold destroyed objects, so loops
	/// test each entry with Unity's bool conversion before use.
	/// </summary>
	public GameObject[] Enemies;
	/// <summary>
	/// NetworkPlayer handles of spawned remote players, added in CreatePlayerItself and removed in
	/// DestroyPlayer.
	/// </summary>
	public List<NetworkPlayer> AllEnemies = new List<NetworkPlayer>();

	/// <summary>
	/// Heartbeat flag. LivePackets clears it when it asks, and SendLivePacket sets it when the
	/// server answers.
	/// </summary>
	public bool LivePacketsRecive = true;

	void OnDisconnectedFromServer()
	{
		// Removing this object on disconnect also drops its NetworkView and its cached enemy
		// state.
		Destroy (this.gameObject);
	}

	public void OnConnectedToServer()
	{
		Debug.Log ("BlokyClient: Connected to server.");

		if (!Engine.EnableMultiplayer || !Engine.EnablePhotonNetwork) {
			Debug.LogWarning ("Multiplayer & Photon is disabled. Unexpected behavior may occur.");
		}
		// A client stops saving voxel data locally, since chunk contents come from the server
		// through ReceiveVoxelData.
		Engine.SaveVoxelData = false;

		// Reset so the first LivePackets call after connecting sends a request rather than
		// treating the link as lost.
		LivePacketsRecive = true;
	}

	public void GetToDFromServer()
	{
		GetComponent<NetworkView>().RPC ("GetToD", RPCMode.Server, Network.player);
	}

	public void FoundRespawn()
	{
		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		if (LobbyGO != null) {
			// The lobby ID sent here is the same team string used elsewhere, such as "Contra" or
			// "Terror".
			GetComponent<NetworkView>().RPC ("RespawnPalyer", RPCMode.Server, Network.player, LobbyGO.GetComponent<Lobby> ().ID);
		}
	}

	[PunRPC]
	public void SetTeamCount(int RespawnContra, int RespawnTerror)
	{
		if( Application.loadedLevel == 1 )
		{
			GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;

			if( LobbyGO != null && TeamRespawn.Instance && LobbyGO.GetComponent<Lobby>().TeamDeathmatch == true )
			{
				Debug.Log("Respawn contra: " + RespawnContra + " Respawn terror: " + RespawnTerror);
				GameObject TeamPanelGO = Inventory.Instance.TeamPanelGO.gameObject;

				TeamRespawn.Instance.RespawnContra = RespawnContra;
				TeamRespawn.Instance.RespawnTerror = RespawnTerror;

				// The "000" format pads to three digits, so 7 shows as "007". The terror counter
				// gets a trailing colon, so 12 shows as "012:".
				TeamRespawn.Instance.RespawnContraText.text = RespawnContra.ToString("000");
				TeamRespawn.Instance.RespawnTerrorText.text = RespawnTerror.ToString("000") + ":";
			}
		}

	}

	[PunRPC]
	public void SetToD(int Minutes, int Seconds)
	{
		if( Application.loadedLevel == 1 )
		{
			Debug.Log ("Time from server "+Minutes+":"+Seconds);
			GameObject TimerGO = Inventory.Instance.TimerGO;
			if( TimerGO )
			{
				if(TimerGO.activeSelf == false)
				{
					// The timer object may start hidden, so it is shown before the server time is
					// applied.
					TimerGO.SetActive(true);
				}

				TimerGO.GetComponent<Timer>().Minutes = Minutes;
				TimerGO.GetComponent<Timer>().Seconds = Seconds;
				// StartTimer is set only after Minutes and Seconds, so the timer begins from the
				// server's values.
				TimerGO.GetComponent<Timer>().StartTimer = true;
			}
		}
	}

	// Asks the server to save our inventory.
	public void SaveInventoryToServer(List<ushort> NumItem, List<ushort> QuantityOfItems, float Life, float Hungry, float PlayerPosX, float PlayerPosY, float PlayerPosZ, int GoldCoins, string ID) {
		Lobby Lobb = Lobby.Instance;
		if (Lobb == null) {
			Debug.Log ("Cant find lobby");
			return;
		} 
		// The ushort lists are packed to byte arrays with Inventory.GetBytes for the RPC.
		// GetInventoryFromServer reverses this with Inventory.GetList.
		GetComponent<NetworkView>().RPC ("SetInventory", RPCMode.Server, Network.player, Lobb.LogIn, Inventory.GetBytes (NumItem), Inventory.GetBytes (QuantityOfItems), Life, Hungry, PlayerPosX, PlayerPosY, PlayerPosZ, GoldCoins, ID);
	}

	public void AskInventoryFromServer()
	{
		Lobby Lobb = Lobby.Instance;
		if (Lobb == null) {
			Debug.Log ("Cant find lobby"); 
			return;
		}
		GetComponent<NetworkView>().RPC("GetInventory", RPCMode.Server, Network.player, Lobb.LogIn);


	}

	[PunRPC]
	public void GetInventoryFromServer(byte[] NumItem, byte[] QuantityOfItems, float Life, float Hungry, float PlayerPosX, float PlayerPosY, float PlayerPosZ, int GoldCoins, string ID) {
		GameObject Gui = Inventory.Instance.gameObject;
		Gui.GetComponent<Inventory>().TempNumItem =  Inventory.GetList(NumItem);
		Gui.GetComponent<Inventory>().TempQuantityOfItems = Inventory.GetList(QuantityOfItems);
		Gui.GetComponent<Inventory>().Life = Life;
		Gui.GetComponent<Inventory>().Hungry = Hungry;
		Gui.GetComponent<Inventory>().PlayerPositionX = PlayerPosX;
		Gui.GetComponent<Inventory>().PlayerPositionY = PlayerPosY;
		Gui.GetComponent<Inventory>().PlayerPositionZ = PlayerPosZ;
		Gui.GetComponent<Inventory>().GoldCoins = GoldCoins;
		Gui.GetComponent<Inventory>().ID = ID;
		Gui.GetComponent<Inventory>().ReloadInventory();
	}


	// Sends our position to the server, containing the passed data.
	public static void UpdatePlayerPosition(int x, int y, int z, Vector3 WorldPos, string Animation) {
		// Static, so it sends through Engine.BlokyNetwork's NetworkView instead of an instance's
		// own component.
		GameObject Lobb = null;
		if(Lobby.Instance)
			Lobb = Lobby.Instance.gameObject;
		if(Lobb != null) {
			Engine.BlokyNetwork.GetComponent<NetworkView>().RPC ("UpdatePlayerPosition", RPCMode.Server, Network.player, x, y, z, WorldPos, Lobb.GetComponent<Lobby>().LogIn, Lobb.GetComponent<Lobby>().ID, Animation);
		} else {
			// Without a lobby, a random number from 1 to 9999 (the int max of Random.Range is
			// exclusive) stands in as the login, and the ID is "Terror".
			Engine.BlokyNetwork.GetComponent<NetworkView>().RPC ("UpdatePlayerPosition", RPCMode.Server, Network.player, x, y, z, WorldPos, Random.Range(1,10000).ToString(), "Terror", Animation);
		}
	}
	/// <summary>
	/// Index overload used by NewConnected. Unlike the int overload, it sends nothing when there is
	/// no lobby.
	/// </summary>
	public static void UpdatePlayerPosition(Index index, Vector3 WorldPos, string Animation) {
		GameObject Lobb = null;
		if(Lobby.Instance)
			Lobb = Lobby.Instance.gameObject;
		if(Lobb != null) {
			Engine.BlokyNetwork.GetComponent<NetworkView>().RPC ("UpdatePlayerPosition", RPCMode.Server, Network.player, index.x, index.y, index.z, WorldPos, Lobb.GetComponent<Lobby>().LogIn, Lobb.GetComponent<Lobby>().ID, Animation);
		}
	}

	// Updates the player's range to receive enemy player's positions and animations.
	public static void UpdatePlayerRange(int range) {
		Engine.BlokyNetwork.GetComponent<NetworkView>().RPC ("UpdatePlayerRange", RPCMode.Server, Network.player, range);
	}


	[PunRPC]
	public void AutorizationRegisterSucess()
	{	
		// A successful login or registration moves to scene 1, the map scene that most other
		// handlers here check for.
		Application.LoadLevel (1);
	}

	[PunRPC]
	public void AutorizationFaled(string Reason)
	{
	}

	[PunRPC]
	public void ReceiveVoxelData(int chunkx, int chunky, int chunkz, byte[] data) {
		GameObject chunkObject = ChunkManager.GetChunk(chunkx, chunky, chunkz);
		if (chunkObject == null) {
			return; // wasn't there apparently
		}
		Chunk chunk = chunkObject.GetComponent<Chunk>();
		// The bytes are turned back into a string, two bytes per char, before ChunkDataFiles
		// decompresses them into the chunk.
		ChunkDataFiles.DecompressData(chunk, GetString(data));
		ChunkManager.DataReceivedCount++;
		// VoxelsDone is set only after decompression and the received-count increment, so the
		// chunk is marked ready once its data is in place.
		chunk.VoxelsDone = true;
	}

	[PunRPC]
	public void DestroyPlayer(NetworkPlayer EnemyPlayer) {
		Debug.Log ("Destroy ENEMY player " + EnemyPlayer);
		AllEnemies.Remove (EnemyPlayer);
		// Matched on AvatarAnim.PlayerID, the NetworkPlayer's ToString set in CreatePlayerItself,
		// not on the object's name.
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies) 
		{
			if(Enemy.GetComponent<AvatarAnim>().PlayerID == EnemyPlayer.ToString()) 
				Destroy(Enemy);
		}
	}

	[PunRPC]
	public void CreatePlayer(NetworkPlayer EnemyPlayer, Vector3 PositionEnemy, string NameEnemy, string EnemyID, string Animation) 
	{ 
		if( Application.loadedLevel == 1 )
		{
			// The server's announcement of the local player's own login is ignored, so no avatar
			// is spawned for ourselves.
			if (NameEnemy != GameObject.FindGameObjectWithTag ("Lobby").GetComponent<Lobby> ().LogIn) {
				Debug.Log ("Track ENEMY player " + NameEnemy + " at position " + PositionEnemy);
				// Cheap check against the cached array. CreatePlayerItself repeats it against a
				// fresh search before spawning.
				foreach (GameObject Enemy in Enemies) {
					if (Enemy) {
						if (Enemy.name == NameEnemy) {
							return;
						}
					}
				}

				CreatePlayerItself (EnemyPlayer, PositionEnemy, NameEnemy, EnemyID, Animation);
			}
		}else if(Application.loadedLevel == 0 && !Lobby.Instance.LobbyPlayersRedTeam.Contains (NameEnemy) && !Lobby.Instance.LobbyPlayersBlueTeam.Contains (NameEnemy))
		{
			Debug.Log ("Player " + NameEnemy + " is " + EnemyID + " is in ROOM");
			if (Lobby.Instance.gameObject && Lobby3Item != null) {
				// "Contra" players go to the blue panel. Any other ID falls to the red panel, if
				// that panel exists.
				if( EnemyID == "Contra" && Lobby.Instance.BluePanel != null ) {
					Lobby.Instance.LobbyPlayersBlueTeam.Add (NameEnemy);
					GameObject Table = Object.Instantiate (Lobby3Item);
					Table.transform.GetChild (0).gameObject.GetComponent<Text>().text = NameEnemy;
					// Passing false keeps the row's local layout instead of its world position
					// when parenting under the UI panel.
					Table.transform.SetParent(Lobby.Instance.BluePanel.transform, false);

				} else if(Lobby.Instance.RedPanel != null ) {
					Lobby.Instance.LobbyPlayersRedTeam.Add (NameEnemy);
					GameObject Table = Object.Instantiate (Lobby3Item);
					Table.transform.GetChild (0).gameObject.GetComponent<Text>().text = NameEnemy;
					Table.transform.SetParent (Lobby.Instance.RedPanel.transform, false);
				}
			}

		}
	}

	public void CreatePlayerItself(NetworkPlayer EnemyPlayer, Vector3 PositionEnemy, string NameEnemy, string EnemyID, string Animation)
	{
		if (Application.loadedLevel == 1)
		{
			// The search is refreshed so that a player spawned since the last cache update is not
			// created twice.
			Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject Enemy in Enemies) {
				if (Enemy) {
					if (Enemy.name == NameEnemy) {
						return;
					}
				}
			}

			GameObject Player = Instantiate (EnemyPrefab, PositionEnemy, Quaternion.identity);
			Player.tag = "Enemy";
			Player.name = NameEnemy;
			Player.GetComponent<AvatarAnim> ().PlayerID = EnemyPlayer.ToString ();

			// Every ID other than "Terror" gets the Counter material and a blue name label.
			if (EnemyID != "Terror") {
				Player.GetComponent<AvatarAnim> ().PlayerMesh.material = Player.GetComponent<AvatarAnim> ().Counter;
				if (Player.GetComponent<AvatarAnim> ().NamePlayerText)
					Player.GetComponent<AvatarAnim>().NamePlayerText.color = Color.blue;
			}
			Player.GetComponent<AvatarAnim> ().ID = EnemyID;
			AllEnemies.Add (EnemyPlayer);

			Player.GetComponent<AvatarAnim> ().PositionPlayer = PositionEnemy;
			Player.GetComponent<AvatarAnim> ().RotationPlayer = Quaternion.identity;

			if (Player.GetComponent<AvatarAnim> ().NamePlayerText)
				Player.GetComponent<AvatarAnim> ().NamePlayerText.text = NameEnemy;

			Player.GetComponent<AvatarAnim> ().PlayAnim (Animation);
			Debug.Log ("Create ENEMY player " + EnemyPlayer + " at position " + PositionEnemy);
			// The cache is refreshed after spawning so the next Move/Rotate/Animate call finds the
			// new avatar without searching again.
			Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		}
}

	// Sends some data to us about another player's location and animation.
	[PunRPC]
	public void MovePlayer(NetworkPlayer EnemyPlayer, Vector3 PositionEnemy, string EnemyName, string EnemyID, string Animation) {
		// The server's relay can include our own updates, and those are skipped here.
		if (EnemyPlayer == Network.player)
			return;
		foreach (GameObject Enemy in Enemies) {
			if (Enemy) {
				if (Enemy.name == EnemyName) {
					Enemy.GetComponent<AvatarAnim> ().PositionPlayer = PositionEnemy;
					// Walk is given a zero vector. Movement itself comes from the PositionPlayer
					// target set just above.
					Enemy.GetComponent<AvatarAnim> ().Walk (Vector3.zero);
					// "Walk" and the animation already playing are not restarted, so the clip does
					// not reset on every position update.
					if (Animation != "Walk" && Enemy.GetComponent<AvatarAnim> ().PlayerAnimation != Animation)
						Enemy.GetComponent<AvatarAnim> ().PlayAnim (Animation);
					return;
				}
			}
		}
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies) 
		{
			if (Enemy) {
				if (Enemy.name == EnemyName)
				{
					Enemy.GetComponent<AvatarAnim>().PositionPlayer = PositionEnemy;
					Enemy.GetComponent<AvatarAnim>().Walk(Vector3.zero);
					return;
				}
			}
		}
		Debug.Log("No "+ EnemyName +" found for move"); 
		// An unknown mover is spawned at a fixed point (200, 80, 200) with no animation. The next
		// position update then moves it to its real place.
		CreatePlayerItself (EnemyPlayer, new Vector3(200, 80, 200), EnemyName, EnemyID, string.Empty);
	}

	[PunRPC]
	public void RotatePlayer(NetworkPlayer EnemyPlayer, Quaternion RotationEnemy, string EnemyName) {
		if (EnemyPlayer == Network.player)
			return;
		foreach (GameObject Enemy in Enemies) {
			if (Enemy) {
				if (Enemy.name == EnemyName) {
					Enemy.GetComponent<AvatarAnim> ().RotationPlayer = RotationEnemy;
					return;
				}
			}
		}
		// A miss in the cache triggers one fresh search. Unlike MovePlayer, no avatar is created
		// if the name is still not found.
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies) 
		{
			if (Enemy) {
				if (Enemy.name == EnemyName) {
					Enemy.GetComponent<AvatarAnim>().RotationPlayer = RotationEnemy;
					return;
				}
			}
		}
		Debug.Log("No " + EnemyName + " found for rotation");
		return;
	}

	[PunRPC]
	public void AnimatePlayer(NetworkPlayer EnemyPlayer, string animation, string EnemyName) 
	{
		if (EnemyPlayer == Network.player)
			return;
		foreach (GameObject Enemy in Enemies) 
		{
			if (Enemy) {
				if (Enemy.name == EnemyName) 
				{
					Enemy.GetComponent<AvatarAnim> ().PlayAnim (animation);
					return;
				}
			}
		}
		// Same two-pass lookup as RotatePlayer. Animations for unknown players are dropped
		// silently.
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies) 
		{
			if (Enemy) {
				if (Enemy.name == EnemyName)
				{
					Enemy.GetComponent<AvatarAnim> ().PlayAnim (animation);
					return;
				}
			}
		}
		return;
	}

	public void SendCoordinatesThrowGrenadeToServer(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
	{
		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		if (LobbyGO != null) {
			GetComponent<NetworkView>().RPC ("SendCoordinatesGrenadeToServer", RPCMode.Server, Network.player, PositionOfGrenade, RotationOfGrenade, Impulse, LobbyGO.GetComponent<Lobby>().LogIn);
		}
	}

	[PunRPC]
	public void ThrowGrenade(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse, string EnemyName)
	{
		// The search is refreshed first, so every entry is live and the loop skips the null check
		// used elsewhere.
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies) {
			if (Enemy.name == EnemyName) {
				Enemy.GetComponent<AvatarAnim>().ThrowGrenade(PositionOfGrenade, RotationOfGrenade, Impulse);
			}
		}
	}

	// Tells the server our animation.

	public void SendMyAnimationToServer(string animation) {
		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		if (LobbyGO != null) {
			GetComponent<NetworkView>().RPC ("SendAnimationToServer", RPCMode.Server, Network.player, animation, LobbyGO.GetComponent<Lobby> ().LogIn);
		}
	}

	// Sends our own positional data to the server, that the server then can send out to other enemy clients.
	[PunRPC]
	public void NewConnected()
	{
		if (Application.loadedLevel == 1) {
			GameObject Player = PlayerAnim.Instance.gameObject;
			GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;

			if (Player && LobbyGO) {
				// The world position is converted to a chunk index because the Index overload of
				// UpdatePlayerPosition sends chunk coordinates with the world position.
				Index i = Engine.PositionToChunkIndex (Player.transform.position);
				UpdatePlayerPosition (i, Player.transform.position, Player.GetComponent<PlayerAnim> ().PlayerAnimation);
			}
		}
	}
	/// <summary>
	/// Heartbeat step. If the previous AskLivePackets got no SendLivePacket reply by the next call,
	/// the client disconnects, shows the lost-connection panel and exits the game.
	/// </summary>
	public void LivePackets()
	{
		if(LivePacketsRecive)
		{
			GetComponent<NetworkView>().RPC ("AskLivePackets", RPCMode.Server, Network.player);
			// Cleared right after asking. Only the server's SendLivePacket sets it again.
			LivePacketsRecive = false;
			Debug.Log("Ask livePacket");
		}
		else
		{
			Debug.Log("Ask Packet NOT recived");
			Network.Disconnect();
			Inventory.Instance.LostConnectionPanel.SetActive(true);
			Inventory.Instance.ExitGame();
		}
	}

	[PunRPC]
	public void SendLivePacket() {
		LivePacketsRecive = true;
		Debug.Log("ReciveLivePacket");
	}

	public void AskAllPlayersInMap()
	{
		GetComponent<NetworkView>().RPC("AskAllPlayers", RPCMode.Server, Network.player);
	}

	[PunRPC]
	public void GetPlayerForLobby(string NumPlayers) {
		if (Application.loadedLevel == 0 && Lobby.Instance != null) {
			if (Lobby.Instance.Lobby2Panel.activeSelf) {
			}
			if (Lobby.Instance.LobbyPanel.activeSelf) {
				ListServer[] listUsers = Lobby.Instance.LobbyPanel.GetComponentsInChildren<ListServer> ();
				foreach (ListServer list in listUsers) {
					// On a client, Network.connections[0] is the server link. Its port picks out
					// which server row receives the player count.
					if (list.LobbyPort == Network.connections [0].port) {
						list.UsersOnServer.text = NumPlayers;
					}
				}
			}
		}
	}

	public void SendDeathToServer(string NameDeathPlayer, string IDDeath, string Killer, string IDKiller, string Weapoon)
	{
		Debug.Log ("SendDeathToServer " + NameDeathPlayer);
		// Unlike most requests here, this sends no Network.player. The dead player is identified
		// only by name.
		GetComponent<NetworkView>().RPC ("SendDeathState", RPCMode.Server, NameDeathPlayer, IDDeath, Killer, IDKiller, Weapoon);
	}

	public void SendDamageToEnemy(string NameEnemyToDamage, float Damage, string Weapoon)
	{
		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		if (LobbyGO != null) {
			GetComponent<NetworkView>().RPC("SendDamage", RPCMode.Server, NameEnemyToDamage, Damage, LobbyGO.GetComponent<Lobby>().LogIn, LobbyGO.GetComponent<Lobby>().ID, Weapoon);
		}
	}

	[PunRPC]
	public void PlayerDeath(string NameDeathPlayer, string IDDeath, string Killer, string IDKiller, string Weapoon)
	{
		Debug.Log ("Recive Death " + NameDeathPlayer);

		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		// Only the killer's client is rewarded. Gold rises by 100 both in Inventory and in the
		// static LobbyInventory, and the new total is saved to the server.
		if (LobbyGO && LobbyGO.GetComponent<Lobby>().LogIn == Killer) {
			GameObject Gui = Inventory.Instance.gameObject;
			if (Gui) {
				Gui.GetComponent<Inventory> ().GoldRevenue.SetActive (true);
				Gui.GetComponent<Inventory> ().RemoveGoldRevenue ();
				Gui.GetComponent<Inventory> ().GoldCoins += 100; // when u kill a enemy it award. The Local player deserve some gold
				LobbyInventory.GoldCoins += 100;
				Gui.GetComponent<Inventory> ().SaveGameToServer ();
				Gui.GetComponent<Inventory> ().UpdateHungryAndHealth ();
			}
		}

		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject Enemy in Enemies)
		{
			if (Enemy.name == NameDeathPlayer)
			{
				// Every enemy object with the dead player's name plays its death; the loop does
				// not stop at the first match.
				Enemy.GetComponent<AvatarAnim>().Death();
			}
		}

		// The kill feed is updated only if a panel tagged "KillerPanel" exists in the scene.
		GameObject KILLERPANEL = GameObject.FindGameObjectWithTag ("KillerPanel");
		if (KILLERPANEL) {
			KILLERPANEL.GetComponentInChildren<KillerPanel> ().NewKill (NameDeathPlayer, IDDeath, Killer, IDKiller, Weapoon);
		}
	}

	[PunRPC]
	public void GetDamage(string name, float Damage, string Killer, string KillerID, string Weapoon)
	{
		GameObject LobbyGO = Lobby.Instance ? Lobby.Instance.gameObject : null;
		// Damage is broadcast by name, and only the client whose login matches applies it.
		if(LobbyGO != null && LobbyGO.GetComponent<Lobby>().LogIn == name)
		{ 
			GameObject Gui = Inventory.Instance.gameObject;
			// Death is reported only on the hit that takes Life from above zero to zero or below.
			// With Life 30 and Damage 30, death is sent and Life becomes 0. A later hit at Life 0
			// fails the Life > 0 test, so death is not reported twice.
			if(Gui.GetComponent<Inventory>().Life <= Damage && Gui.GetComponent<Inventory>().Life > 0)
			{
				SendDeathToServer(name, LobbyGO.GetComponent<Lobby>().ID, Killer, KillerID, Weapoon);
				if(SFXSoundManager.Instance.DeathSND)SFXSoundManager.Instance.DeathSND.Play();
			}
			if(SFXSoundManager.Instance.ShootDamageSND)SFXSoundManager.Instance.ShootDamageSND.Play();
			// Life is reduced on every hit, even after death, so it can go negative.
			Gui.GetComponent<Inventory>().Life -= Damage;
			Gui.GetComponent<Inventory>().UpdateHungryAndHealth();
		}
	}

	[PunRPC]
	public void LidboardEntry(string NamePlayer, int ScoreNum, int NumDeath)
	{
		GameObject Gui = Inventory.Instance.gameObject;
		if (Gui) {
			GameObject EndGamePanel = Gui.GetComponent<Inventory>().EndGamePanel;
			// The end-game panel is opened by the first leaderboard entry that arrives. Later
			// entries are added to the panel that is already open.
			if( EndGamePanel && EndGamePanel.activeSelf == false )
			{
				EndGamePanel.SetActive(true);
			}
			// Every entry is added with the fixed team "Terror" and a final argument of 0,
			// whatever team the player was on.
			if (EndGamePanel) EndGamePanel.GetComponent<LeedBoard>().AddNewEntry(NamePlayer, ScoreNum, NumDeath, "Terror", 0);
		}
	}
	[PunRPC]
	public void OptionsLidboardEntry(string NamePlayer, int ScoreNum, int NumDeath)
	{
		OptionsGame.Instance.AddNewEntry(NamePlayer, ScoreNum, NumDeath, "Terror");
	}

	[PunRPC]
	public void OptionsLidboardClear() {
	}


	public void SendCoordinatesToAllEnemies(Vector3 MyCoord, string Name, string ID, string Animation)
	{
		// Sent to the server, which fans it out to other clients as MovePlayer calls.
		GetComponent<NetworkView>().RPC("MoveEnemyPlayer", RPCMode.Server, Network.player, MyCoord, Name, ID, Animation);
	}

	public void SendRotationToAllEnemies(Quaternion MyRotation, string Name){
		GetComponent<NetworkView>().RPC("RotateEnemyPlayer", RPCMode.Server, Network.player, MyRotation, Name);
	}

	// Asks the server to place a block our end. Workaround OnSerializeNetworkView.
	//
	// OnSerializeNetworkView only works when we're performing a network sync.
	// When placing a block, we have to than call that function instead.
	//
	// VoxelInfo holds chunk, index, and position and makes it easy to pass
	// that chunk of information around.
	public void SendPlaceBlock(VoxelInfo info, ushort data) {
		int cx = info.chunk.ChunkIndex.x;
		int cy = info.chunk.ChunkIndex.y;
		int cz = info.chunk.ChunkIndex.z;


		if (Network.isServer) {
			// When this peer is itself the server, BlokyServer is called directly on the same
			// object instead of by RPC.
			GetComponent<BlokyServer>().ServerPlaceBlock(Network.player, info.index.x, info.index.y, info.index.z, cx, cy, cz, data);
		} else {
			// The block value goes over the wire widened to int, and the receive handlers narrow
			// it back to ushort.
			GetComponent<NetworkView>().RPC ("ServerPlaceBlock", RPCMode.Server, Network.player, info.index.x, info.index.y, info.index.z, cx, cy, cz, (int)data);
		}
	}

	public void SendChangeBlock(VoxelInfo info, ushort data) {
		int cx = info.chunk.ChunkIndex.x;
		int cy = info.chunk.ChunkIndex.y;
		int cz = info.chunk.ChunkIndex.z;

		if (Network.isServer) {
			GetComponent<BlokyServer>().ServerChangeBlock(Network.player, info.index.x, info.index.y, info.index.z, cx, cy, cz, data);
		} else {
			GetComponent<NetworkView>().RPC ("ServerChangeBlock", RPCMode.Server, Network.player, info.index.x, info.index.y, info.index.z, cx, cy, cz, (int)data);
		}
	}

	[PunRPC]
	public void ReceivePlaceBlock(NetworkPlayer sender, int x, int y, int z, int chunkx, int chunky, int chunkz, int data) {
		GameObject chunk = ChunkManager.GetChunk(chunkx, chunky, chunkz);
		if (chunk != null) {
			Index index = new Index(x, y, z);
			VoxelInfo info = new VoxelInfo(index, chunk.GetComponent<Chunk>());
			// A block value of 0 means removal, so it destroys the voxel instead of placing one.
			if (data == 0) {
				Voxel.DestroyBlockMultiplayer(info, sender);
			} else {
				Voxel.PlaceBlockMultiplayer(info, (ushort)data, sender);
			}
		}
	}

	[PunRPC]
	public void ReceiveChangeBlock(NetworkPlayer sender, int x, int y, int z, int chunkx, int chunky, int chunkz, int data) {
		GameObject chunk = ChunkManager.GetChunk(chunkx, chunky, chunkz);
		if (chunk != null) {
			Index index = new Index(x, y, z);
			VoxelInfo info = new VoxelInfo(index, chunk.GetComponent<Chunk>());
			// A change keeps the voxel in place and only swaps its value, so there is no zero
			// branch as in ReceivePlaceBlock.
			Voxel.ChangeBlockMultiplayer(info, (ushort)data, sender);
		}
	}

	// Given bytes, returns a string.
	private static string GetString(byte[] bytes) {
		// Two bytes make one char, so 8 bytes give 4 chars. BlockCopy then copies the raw bytes
		// into the char array.
		char[] chars = new char[bytes.Length / sizeof(char)];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}
}
