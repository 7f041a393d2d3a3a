/*
 * Routes the game's networked play through Photon RPCs sent on this object's PhotonView. Local
 * actions such as movement, shots, damage, block edits and chat go out as broadcasts, and requests
 * from other clients are answered here. It keeps two team leaderboards, LidPlayersContra and
 * LidPlayersTerror, whose LeedPlayers entries are keyed by the Photon player ID string; kills,
 * suicides, team changes and disconnects edit them, and CalculateScoreAndSortLidBoard then
 * recomputes scores, sorts them and refreshes OptionsGame. Many handlers act only on the master
 * client, which mirrors each change to everyone through "...OnClient" RPCs, and after each kill
 * the master checks the isDead flags to decide team wins. Other scripts reach this component
 * through the static Instance, which exists only after Awake has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

//=========Тона сервера
public class PhotonServer : MonoBehaviour
{
    /// <summary>
    /// Set when SendKill schedules a win through Invoke and cleared inside SentWinTerror or
    /// SentWinContra, so further deaths during the 4-second delay cannot schedule a second win.
    /// </summary>
    public bool DelayCommandWin;
    //==Все игроки для дм
    public List<LeedPlayers> AllLidPlayersDM = new List<LeedPlayers>();
    /// <summary>
    /// A player ID is meant to sit in at most one of these two lists: AddLeadBoardEmptyEntry checks
    /// both lists before adding, and ChangeCommandOfPlayer moves an entry across. Only the team IDs
    /// "Terror" and "Contra" ever place an entry here.
    /// </summary>
    public List<LeedPlayers> LidPlayersContra = new List<LeedPlayers>();
    public List<LeedPlayers> LidPlayersTerror = new List<LeedPlayers>();
    //==========================Соединение

    public static PhotonServer Instance { get; private set; }

    /// <summary>
    /// Assigns Instance without checking for an earlier one, so a PhotonServer that wakes later
    /// replaces it.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    private void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("Player" + player + "Connected");
        // The master-client branch is empty; a new connection only writes a log line.
        if (PhotonNetwork.isMasterClient)
        {
        }
    }

    /// <summary>
    /// Every client that runs this callback asks all clients to drop the leaving player's instance,
    /// then removes the player's leaderboard entry by the same ID string used everywhere else.
    /// </summary>
    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        GetComponent<PhotonView>().RPC("DeleteInstancePlayer", PhotonTargets.All, player);
        Debug.Log("Delete Plyer");
        DeleteLeedBoardEntry(player.ID.ToString());
        // The lobby name removal is broadcast only while a ChooseComand instance exists.
        if (ChooseComand.Instance)
            GetComponent<PhotonView>().RPC("LobbyNameDelete", PhotonTargets.All, player.ID.ToString());
    }
    //===========Отправка чата

    #region GameMode

    public void SendChatMessage(string Message)
    {
        // Targets All, so the sender also receives its own message, tagged with its name and team
        // ID.
        GetComponent<PhotonView>().RPC("SendChatMessageToAll", PhotonTargets.All, GameInfo.PlayerName, GameInfo.PlayerID,
            Message);
    }
    #endregion
    /// <summary>
    /// Replies only to the asking player, who receives LobbyIsLive.
    /// </summary>
    [PunRPC]
    public void IsLobbyLive(PhotonPlayer player)
    {
        GetComponent<PhotonView>().RPC("LobbyIsLive", player);
        Debug.Log("Ask Lobby Live Packet");
    }


    /// <summary>
    /// Only the master answers, and never in Builder mode. It shows the timer panel, and for team
    /// modes the team panel with refreshed respawn data, then broadcasts the master's Timer minutes
    /// and seconds so every client shares one clock.
    /// </summary>
    [PunRPC]
    public void AskServerTime(PhotonPlayer player, string Name, string ID)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (GameInfo.GameMode != "Builder")
            {
                GameUI.Instance.TimePanelGO.SetActive(true);
                // Every mode except DM reaches this branch, since Builder was already excluded
                // above.
                if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder")
                {
                    GameUI.Instance.TeamPanelGO.SetActive(true);
                    TeamRespawn.Instance.RenewData();
                }
                GetComponent<PhotonView>().RPC("SetTime", PhotonTargets.All,
                    GameUI.Instance.TimePanelGO.GetComponent<Timer>().Minutes,
                    GameUI.Instance.TimePanelGO.GetComponent<Timer>().Seconds);
                Debug.Log("AskServerTime");
            }
        }
    }

    /// <summary>
    /// Reorders the arguments to match AddLeadBoardEmptyEntry(IDPlayer, IDCommand, Player): ID
    /// becomes the team ID and Name the display name. A second request for the same player is
    /// ignored there.
    /// </summary>
    [PunRPC]
    public void AddPlayerLeedboard(string playerID, string Name, string ID)
    {
        AddLeadBoardEmptyEntry(playerID, ID, Name);
    }
    /// <summary>
    /// Needs both TeamRespawn and TeamWin to exist; the master then broadcasts the counts in the
    /// order Contra respawns, Terror respawns, Contra wins, Terror wins.
    /// </summary>
    [PunRPC]
    public void AskTeamCount(PhotonPlayer player)
    {
        if (TeamRespawn.Instance && TeamWin.Instance)
        {
            if (PhotonNetwork.isMasterClient)
            {
                GetComponent<PhotonView>().RPC("SetTeamCount", PhotonTargets.All, TeamRespawn.Instance.RespawnContra,
                    TeamRespawn.Instance.RespawnTerror, TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);
            }
        }
    }

    /// <summary>
    /// Any Count other than "Terror" takes a respawn from Contra. This handler has no master check,
    /// so it runs on whichever client receives the RPC and then broadcasts the new counts.
    /// </summary>
    [PunRPC]
    public void DecrementTeamCountToServer(PhotonPlayer player, string Count)
    {
        if (Count == "Terror")
        {
            TeamRespawn.Instance.RespawnTerror--;
            TeamRespawn.Instance.RenewData();
        }
        else
        {
            TeamRespawn.Instance.RespawnContra--;
            TeamRespawn.Instance.RenewData();
        }
        GetComponent<PhotonView>().RPC("SetTeamCount", PhotonTargets.All, TeamRespawn.Instance.RespawnContra,
            TeamRespawn.Instance.RespawnTerror, TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);

        // In modes other than Infection, Classic and Invasion, an empty respawn pool forces the
        // timer to 0:00. For example, RespawnTerror going from 1 to 0 sets Minutes and Seconds to
        // 0.
        if (GameInfo.GameMode != "Infection" && GameInfo.GameMode != "Classic" && GameInfo.GameMode != "Invasion")
        {
            if (TeamRespawn.Instance.RespawnContra <= 0 || TeamRespawn.Instance.RespawnTerror <= 0)
            {
                Timer.Instance.Minutes = 0;
                Timer.Instance.Seconds = 0;
                Debug.Log("Counter or terror are win");
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Sends the asking player the team stored in PlayerNeedID together with the mode and map, then
    /// sends that player the full options leaderboard.
    /// </summary>
    [PunRPC]
    public void AskAbilityNewPlayer(PhotonPlayer player)
    {
        Debug.LogError("Ask ability Spawn new player");
        GetComponent<PhotonView>().RPC("SpawnNewPlayer", player, GameInfo.PlayerNeedID, GameInfo.GameMode, GameInfo.GameMap);
        SendOptionsWindowLidboardToPlayer(player);
    }

    /// <summary>
    /// Broadcasts the winning team ID together with both running win totals.
    /// </summary>
    public void SentWinTeamMatch(string IDTeam, int WinContra, int WinTerror)
    {
        GetComponent<PhotonView>().RPC("TeamWinMatch", PhotonTargets.All, IDTeam, WinContra, WinTerror);
    }

    /// <summary>
    /// Runs from the Invoke scheduled in SendKill. It clears DelayCommandWin first, so the next
    /// round can schedule a win again, then increments and broadcasts the Terror total.
    /// </summary>
    public void SentWinTerror()
    {
        DelayCommandWin = false;
        TeamWin.Instance.WinTerror++;
        SentWinTeamMatch("Terror", TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);
    }

    /// <summary>
    /// Same as SentWinTerror, for the Contra side.
    /// </summary>
    public void SentWinContra()
    {
        DelayCommandWin = false;
        TeamWin.Instance.WinContra++;
        SentWinTeamMatch("Contra", TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);
    }

    /// <summary>
    /// In Infection, Zombie and Invasion the requested team is honoured, and DM always uses Contra.
    /// Other modes balance teams by leaderboard list sizes, which include the asking player's own
    /// entry.
    /// </summary>
    [PunRPC]
    public void AskRebornPlayer(PhotonPlayer player, string PlayerComandID)
    {
        if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
        {
            GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, PlayerComandID);
            ChangeCommandOfPlayer(player.ID.ToString(), PlayerComandID);
            CalculateScoreAndSortLidBoard();
        }
        else if (GameInfo.GameMode == "DM")
        {
            GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Contra");
            ChangeCommandOfPlayer(player.ID.ToString(), "Contra");
            CalculateScoreAndSortLidBoard();
        }
        else
        {
            var Terrors = GetNumTerror();
            var Contras = GetNumContra();
            // Example: 5 Contra entries against 3 Terror entries gives a difference of 2, above 1,
            // so the player respawns as Terror. With 4 against 3 the difference is 1, so neither
            // branch runs.
            if ((Contras - Terrors) > 1)
            {
                GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Terror");
                // PlayerNeedID is stored on the machine running this handler, and
                // AskAbilityNewPlayer later hands it to newly joining players.
                GameInfo.PlayerNeedID = "Terror";
                ChangeCommandOfPlayer(player.ID.ToString(), "Terror");
                Debug.Log("Need terror");
                CalculateScoreAndSortLidBoard();
                return;
            }
            if ((Terrors - Contras) > 1)
            {
                GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Contra");
                GameInfo.PlayerNeedID = "Contra";
                ChangeCommandOfPlayer(player.ID.ToString(), "Contra");
                Debug.Log("Need Contra");
                CalculateScoreAndSortLidBoard();
                return;
            }
            // An empty team string forces no team; the leaderboard is left unchanged and is not
            // re-sorted.
            GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, string.Empty);
            Debug.Log("Balance perfect");
            return;
        }
    }

    public void DeletePlayerForRespawn()
    {
        // Asks every client to remove the local player's instance before it is spawned again.
        GetComponent<PhotonView>().RPC("DeleteInstancePlayer", PhotonTargets.All, PhotonNetwork.player);
    }

    public void CreatePlayer(string PlayerName, string PlayerID, string PlayerAnim, int Level,
        Vector3 position, Quaternion direction, bool Zombie,bool ZombiePapa, int Skin)
    {
        // The position and rotation are split into floats. Receivers must read them in the same
        // order: position x, y, z, then rotation x, y, z, w.
        GetComponent<PhotonView>().RPC("CreateInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName,
            PlayerID, PlayerAnim, Level, position.x, position.y, position.z, direction.x, direction.y, direction.z,
            direction.w, Zombie, ZombiePapa, Skin);
    }

    public void SendCoordinatesToAllEnemies(Vector3 position, string PlayerName, string ID, string Animation,int Level,bool Zombie,bool ZombiePapa,int Skin)
    {
        // Every movement update also resends name, team, animation, level, both zombie flags and
        // skin, along with the position split into floats.
        GetComponent<PhotonView>().RPC("MoveInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID,
            Animation,Level, position.x, position.y, position.z,Zombie,ZombiePapa,Skin);
    }

    public void SendRotationToAllEnemies(Quaternion rotation, string PlayerName, string ID, string Animation)
    {
        // Sends the rotation as four quaternion floats, together with identity and animation.
        GetComponent<PhotonView>().RPC("RotateInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID,
            Animation, rotation.x, rotation.y, rotation.z, rotation.w);
    }

    public void SendRotationCameraToAllEnemies(float Angle, string PlayerName, string ID, string Animation)
    {
        // Sends the camera as a single angle value, unlike the body rotation, which is a full
        // quaternion.
        GetComponent<PhotonView>().RPC("RotateCameraPlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID,
            Animation, Angle);
    }

    public void SendAnimationToAllEnemies(string Animation)
    {
        // Sends only the sender's Photon player and the animation name.
        GetComponent<PhotonView>().RPC("SendAnimationPlayer", PhotonTargets.All, PhotonNetwork.player, Animation);
    }


    public void HidePlayer()
    {
        // HidePlayer and ShowPlayer differ only in the RPC name; both identify the sender by its
        // Photon player.
        GetComponent<PhotonView>().RPC("HideRemotePlayer", PhotonTargets.All, PhotonNetwork.player);
    }

    public void ShowPlayer()
    {
        GetComponent<PhotonView>().RPC("ShowRemotePlayer", PhotonTargets.All, PhotonNetwork.player);
    }

    #region Weapoon
    //===========================Выстрелы
    public void SendCoordinatesThrowGrenade(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
    {
        // Unlike player movement, the Vector3 and Quaternion are passed whole, followed by the
        // thrower's name.
        GetComponent<PhotonView>().RPC("SendCoordinatesGrenade", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade,
            RotationOfGrenade,Impulse,GameInfo.PlayerName);
    }
	public void SendCoordinatesGob(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
	{
		// Uses the same payload and order as SendCoordinatesThrowGrenade, under the RPC name
		// SendCoordinatesGob.
		GetComponent<PhotonView>().RPC("SendCoordinatesGob", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade,
			RotationOfGrenade,Impulse,GameInfo.PlayerName);
	}

    public void SendCoordinatesLaunchRocket(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
    {
        // Uses the same payload and order as the grenade call, under the RPC name
        // SendCoordinatesRocket.
        GetComponent<PhotonView>().RPC("SendCoordinatesRocket", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade,
            RotationOfGrenade,Impulse,GameInfo.PlayerName);
    }

    public void SendDamageToEnemy(string NetIDEnemyToDamage, string NameEnemyToDamage, float Damage,
        string Weapoon,bool Headshoot = false)
    {
        // Broadcasts the victim's network ID and the damage, plus the attacker's name, Photon ID
        // string, team ID, weapon, experience and headshot flag.
        GetComponent<PhotonView>().RPC("SendDamage", PhotonTargets.All, NetIDEnemyToDamage, Damage, GameInfo.PlayerName,
            PhotonNetwork.player.ID.ToString(), GameInfo.PlayerID, Weapoon, GameInfo.Experience,Headshoot);
    }

    /// <summary>
    /// Runs on every client that receives a kill. It updates the local leaderboards, rewards the
    /// local killer, handles the local player's death, and on the master checks whether a team has
    /// been wiped out. A weapon value of "Suicided" marks a suicide.
    /// </summary>
    [PunRPC]
    public void SendKill(string KilledPlayer,string NetIDKilled, string TeamIDKilled, float Damage, string Weapoon,
        string Killer,string TeamIDKiller, string KillerNetID, int KillerXP, bool Headshoot)
    {
        if (Weapoon != "Suicided")
        {
            RenewLeadBoardInfo(NetIDKilled, TeamIDKilled, KilledPlayer, KillerNetID, TeamIDKiller, Killer);
        }
        else
        {
            DeadSuicidedPlayer(NetIDKilled, TeamIDKilled, KilledPlayer);
        }
        // The reward applies only on the machine whose display name matches the killer, and only
        // for real kills; the match uses the name, not the ID.
        if ((Killer == GameInfo.PlayerName)&&(Weapoon!="Suicided"))
        {
            GameUI.Instance.GoldRevenueGO.SetActive(true);
            int SilverCoins = 0;
            
            // The coin reward depends on the mode: DM, Invasion and Classic have their own values,
            // and every other mode uses the TDM value.
            if (GameInfo.GameMode == "DM")
            {
                SilverCoins = GameInfo.AddedCoinsKillDM;
            }
            else if (GameInfo.GameMode == "Invasion")
            {
                SilverCoins = GameInfo.AddedCoinsKillInvasion;
            }
            else if (GameInfo.GameMode == "Classic")
            {
                SilverCoins = GameInfo.AddedCoinsKillClassic;
            }
            else
            {
                SilverCoins = GameInfo.AddedCoinsKillTDM;
            }

            LobbyInventory.LevelSilverCoins += SilverCoins;
            GameUI.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+" + SilverCoins;
            GameUI.Instance.RemoveGoldRevenue();
            float BasicXp = 5;

            // The reward grows with the killer's level: XP = 5 / (30 / (30 + level)) = 5 * (30 +
            // level) / 30. At level 0 that is 5, at level 30 it is 10, and at level 10 it is 6.67,
            // which the int cast truncates to 6.
            float Coof = 30f/(30f + GameInfo.PlayerLevel);

            var FinalScoreXp = BasicXp/Coof;
            if (PShop.Instance)
            {
                PShop.Instance.AddToUserData(DataType.Experience, (int) FinalScoreXp);
            }
            if (PShop.Instance)
            {
                //==========================Kill++
                
                PShop.Instance.AddToUserData(DataType.KillsTotal, 1);
            }
            if (KillerPanel.Instance)
            {
                KillerPanel.Instance.NewKill(KilledPlayer, TeamIDKilled, Killer, TeamIDKiller, Weapoon);
            }
            
        }
        else if (KillerPanel.Instance && (Weapoon == "Suicided"))
        {
            KillerPanel.Instance.NewKill("Suicided", TeamIDKilled, Killer, TeamIDKiller, Weapoon);
        }
        else
        {
            if (KillerPanel.Instance && Weapoon != "Suicided")
                KillerPanel.Instance.NewKill(KilledPlayer, TeamIDKilled, Killer, TeamIDKiller, Weapoon);
        }

        // The local-player death branch is chosen by comparing the victim's network ID with the
        // local Photon ID string.
        if (NetIDKilled == PhotonNetwork.player.ID.ToString())
        {
            Debug.Log("============================Player killed by" + Killer + " Weapoon " + Weapoon + " Damage " + Damage);
                if (Weapoon != "Suicided")
                {
                    // In Infection and Invasion, being killed with the Zombie or Gob weapon turns
                    // the local player into a zombie on the Terror team. A suicide in those modes
                    // does the same whatever the cause.
                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion")
                    {
                        if (Weapoon == "Zombie" || Weapoon == "Gob")
                        {
                            GameInfo.Zombie = true;
                            GameInfo.PlayerID = "Terror";
                        }
                    }
                    if (Headshoot)
                    {
                        PlayerAudio.Instance.HeadShoot();
                    }
                    else
                    {
                        PlayerAudio.Instance.DeathSimply();
                    }

                    // The killer's name, damage, weapon, headshot flag and experience are kept on
                    // SpawnDirector for use after the death.
                    SpawnDirector.Instance.KillerHeadshoot = Headshoot;
                    SpawnDirector.Instance.DeathNameKiller = Killer;
                    SpawnDirector.Instance.DeathDamageToPlayer = (int) Damage;
                    SpawnDirector.Instance.DeathType = Weapoon;
                    SpawnDirector.Instance.DeathXPLevKiller = KillerXP;
                }
                else
                {
                    if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion")
                    {
                        GameInfo.Zombie = true;
                        GameInfo.PlayerID = "Terror";
                    }
                    // After a suicide there is no killer, so the name and type are cleared and the
                    // killer experience is set to 0.
                    SpawnDirector.Instance.DeathNameKiller = string.Empty;
                    SpawnDirector.Instance.DeathDamageToPlayer = (int) Damage;
                    SpawnDirector.Instance.DeathType = string.Empty;
                    SpawnDirector.Instance.DeathXPLevKiller = 0;
                }

                PlayerControl.Instance.Life = 0;

        }

        // Runs for every kill on every client, whether or not the local player died.
        SpawnDirector.Instance.GoDeadPlayerPrefab(KilledPlayer, Damage);
        //==========================Зомби
        if (PhotonNetwork.isMasterClient)
        {
            if (GameInfo.GameMode == "Classic" || GameInfo.GameMode == "Infection")
            {
                // In Classic and Infection the Contra check runs first, so if both teams reach
                // zero living players, Terror gets the win. A team with no entries at all also
                // counts as zero living players.
                if (CheckNumLiveContras() <= 0 && !DelayCommandWin)
                {
                    DelayCommandWin = true;
                    Invoke("SentWinTerror", 4);
                }
                else if (CheckNumLiveTerrors() <= 0 && !DelayCommandWin)
                {
                    DelayCommandWin = true;
                    Invoke("SentWinContra", 4);
                }
                Debug.Log(" Undead Contras: " + CheckNumLiveContras() + " Undead terrors: " + CheckNumLiveTerrors());
            }
            if (PhotonNetwork.isMasterClient)
            {
                if (GameInfo.GameMode == "Invasion")
                {
                    if (CheckNumLiveContras() <= 0 && !DelayCommandWin)
                    {
                        DelayCommandWin = true;
                        Invoke("SentWinTerror", 4);
                    }
                    else if (CheckNumLiveTerrors() <= 0 && TeamRespawn.Instance.RespawnTerror <= 0 && !DelayCommandWin)
                    {
                        DelayCommandWin = true;
                        Invoke("SentWinContra", 4);
                    }
                    Debug.Log(" Undead Contras: " + CheckNumLiveContras() + " Undead terrors: " + CheckNumLiveTerrors());
                }
            }
        }
    }
    #endregion
    //=========================Voxel
    public void DestroyBlock(VoxelInfo voxelInfo)
    {
        // The voxel index and the chunk index are sent as separate integer components. The last
        // argument is the block-data slot, which PlaceBlock fills and which is 0 here.
        var ChunkIndexX = voxelInfo.chunk.ChunkIndex.x;
        var ChunkIndexY = voxelInfo.chunk.ChunkIndex.y;
        var ChunkIndexZ = voxelInfo.chunk.ChunkIndex.z;

        GetComponent<PhotonView>().RPC("DestroyBlock", PhotonTargets.All, voxelInfo.index.x, voxelInfo.index.y, voxelInfo.index.z, ChunkIndexX, ChunkIndexY, ChunkIndexZ,0);
    }

    public void PlaceBlock(VoxelInfo voxelInfo, ushort data)
    {
        var ChunkIndexX = voxelInfo.chunk.ChunkIndex.x;
        var ChunkIndexY = voxelInfo.chunk.ChunkIndex.y;
        var ChunkIndexZ = voxelInfo.chunk.ChunkIndex.z;

        // The ushort block data is widened to int for the RPC.
        GetComponent<PhotonView>().RPC("PlaceBlock", PhotonTargets.All, voxelInfo.index.x, voxelInfo.index.y, voxelInfo.index.z, ChunkIndexX, ChunkIndexY, ChunkIndexZ, (int)data);
    }
    /// <summary>
    /// Runs as a coroutine RPC. If the chunk is not found, it waits one end-of-frame. Either way it
    /// then takes the chunk from ChunkManager.SpawnChunk, compresses it to a string and sends the
    /// bytes only to the requesting player.
    /// </summary>
    [PunRPC]
    public IEnumerator SendVoxelData(PhotonPlayer player, int chunkx, int chunky, int chunkz)
    {
        var chunkObject = ChunkManager.GetChunk(chunkx, chunky, chunkz);
        if (chunkObject == null)
        {
            yield return new WaitForEndOfFrame();
        }

        Chunk chunk = ChunkManager.SpawnChunk(chunkx, chunky, chunkz).GetComponent<Chunk>();
        string data = ChunkDataFiles.CompressData(chunk);

        byte[] dataBytes = GetBytes(data);

        GetComponent<PhotonView>().RPC("ReceiveVoxelData", player, chunkx,chunky,chunkz,dataBytes);
    }
    /// <summary>
    /// Copies the raw UTF-16 code units with no text encoding step, in the machine's byte order, at
    /// two bytes per char. For example, "abc" becomes 6 bytes, so the receiver must turn the bytes
    /// back into chars the same way.
    /// </summary>
    private static byte[] GetBytes(string str)
    {
        var bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }
    //=========================Voxel
    //=======================Comand
    [PunRPC]
    public void PlayerChooseComand(PhotonPlayer player, string Name, string IDComand)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (ChooseComand.Instance)
            {
                ChooseComand.Instance.AddPlayer(player.ID.ToString(), Name, IDComand);
                GetComponent<PhotonView>().RPC("LobbyNameCommand", PhotonTargets.All, player.ID.ToString(), Name, IDComand, false);
            }
        }
    }

    /// <summary>
    /// While ChooseComand exists, it announces the new player to everyone, then sends the asker
    /// every PlayerRed entry as Terror and every PlayerBlue entry as Contra, with the flag false.
    /// During a match it sends the leaderboard entries instead, with their own team IDs and the
    /// flag true.
    /// </summary>
    [PunRPC]
    public void AskAllPlayersForChooseComand(PhotonPlayer player)
    {
        if (ChooseComand.Instance)
        {
            GetComponent<PhotonView>().RPC("NewPlayerConnect", PhotonTargets.All, player);
            foreach (KeyValuePair<string, string> pair in ChooseComand.Instance.PlayerRed)
            {
                GetComponent<PhotonView>()
                    .RPC("LobbyNameCommand", player, pair.Key, pair.Value, "Terror", false);
            }
            foreach (KeyValuePair<string, string> pair in ChooseComand.Instance.PlayerBlue)
            {
                GetComponent<PhotonView>()
                    .RPC("LobbyNameCommand", player, pair.Key, pair.Value, "Contra", false);
            }
        }
        else
        {
            // Stores the last index, not the count, so the loops run up to and including it. An
            // empty list gives -1 and the loop does not run.
            var Contras = LidPlayersContra.Count - 1;
            var Terrors = LidPlayersTerror.Count - 1;
            for (int i = 0; i <= Contras; i++)
            {
                GetComponent<PhotonView>()
                    .RPC("LobbyNameCommand", player, LidPlayersContra[i].IDPlayer, LidPlayersContra[i].NamePlayer, LidPlayersContra[i].ID, true);
            }
            for (int i = 0; i <= Terrors; i++)
            {
                GetComponent<PhotonView>()
                    .RPC("LobbyNameCommand", player, LidPlayersTerror[i].IDPlayer, LidPlayersTerror[i].NamePlayer, LidPlayersTerror[i].ID, true);
            }
        }
    }
    //=======================Comand
    //======================Рестарт матча
    public void RestartMatch()
    {
        // Only the master can trigger the restart broadcast.
        if (PhotonNetwork.isMasterClient)
        {
            GetComponent<PhotonView>().RPC("RestartMatch", PhotonTargets.All);
        }
    }




    //--------------------------Роспись очков
    //---------------------Chagange Command of player


    public int GetNumContra()
    {
        // Counts every entry, dead or alive; AskRebornPlayer uses this count for team balancing.
        return LidPlayersContra.Count;
    }

    public int GetNumTerror()
    {
        return LidPlayersTerror.Count;
    }


    /// <summary>
    /// Removes the player's entry from both team lists and from OptionsGame, then re-sorts. The
    /// master also tells every client to delete the entry.
    /// </summary>
    public void DeleteLeedBoardEntry(string IDPlayer)
    {
        Debug.Log("Delete entry " + IDPlayer);
        for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
        {
            if (LidPlayersContra[a].IDPlayer == IDPlayer)
            {
                OptionsGame.Instance.DeleteEntry(LidPlayersContra[a].NamePlayer);
                LidPlayersContra.RemoveAt(a);
            }
        }
        for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
        {
            if (LidPlayersTerror[a].IDPlayer == IDPlayer)
            {
                OptionsGame.Instance.DeleteEntry(LidPlayersTerror[a].NamePlayer);
                LidPlayersTerror.RemoveAt(a);
            }
        }
        CalculateScoreAndSortLidBoard();
        if (PhotonNetwork.isMasterClient)
            GetComponent<PhotonView>().RPC("DeleteLeedBoardEntryOnClient", PhotonTargets.All, IDPlayer);
    }


    /// <summary>
    /// Does nothing if the ID is already in either list, so repeated join requests add no
    /// duplicates. A new entry starts alive with zero values. A team ID other than "Terror" or
    /// "Contra" adds nothing, but the lists are still re-sorted.
    /// </summary>
    public void AddLeadBoardEmptyEntry(string IDPlayer, string IDCommand, string Player)
    {
        for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
        {
            if (LidPlayersContra[a].IDPlayer == IDPlayer)
            {
                return;
            }
        }
        for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
        {
            if (LidPlayersTerror[a].IDPlayer == IDPlayer)
            {
                return;
            }
        }


        if (IDCommand == "Terror")
        {
            Debug.Log("===============================Add new entry Terror " + IDPlayer);
            LidPlayersTerror.Add(new LeedPlayers(IDPlayer, IDCommand, Player, 0, 0, 0));
            LidPlayersTerror[LidPlayersTerror.Count - 1].isDead = false;
        }
        if (IDCommand == "Contra")
        {
            Debug.Log("==============================Add new entry Contra " + IDPlayer);
            LidPlayersContra.Add(new LeedPlayers(IDPlayer, IDCommand, Player, 0, 0, 0));
            LidPlayersContra[LidPlayersContra.Count - 1].isDead = false;
        }
        CalculateScoreAndSortLidBoard();
    }

    /// <summary>
    /// Copies the entry into the other team's list with the new team ID and removes the old one. If
    /// the player is already on the target team, nothing matches and nothing moves. The master then
    /// mirrors the change to clients.
    /// </summary>
    public void ChangeCommandOfPlayer(string IDPlayer, string IDCommand)
    {
        Debug.Log("Change comand of player");
        if (IDCommand == "Terror")
        {
            for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
            {
                if (LidPlayersContra[a].IDPlayer == IDPlayer)
                {
                    // The sixth argument receives ScoreNum, which CalculateScoreAndSortLidBoard
                    // keeps equal to NumKilled.
                    LidPlayersTerror.Add(new LeedPlayers(LidPlayersContra[a].IDPlayer, IDCommand,
                            LidPlayersContra[a].NamePlayer, LidPlayersContra[a].ScoreNum, LidPlayersContra[a].NumDeath,
                            LidPlayersContra[a].ScoreNum));
                    LidPlayersContra.RemoveAt(a);
                }
            }
        }
        else if (IDCommand == "Contra")
        {
            for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
            {
                if (LidPlayersTerror[a].IDPlayer == IDPlayer)
                {
                    LidPlayersContra.Add(new LeedPlayers(LidPlayersTerror[a].IDPlayer, IDCommand,
                            LidPlayersTerror[a].NamePlayer, LidPlayersTerror[a].ScoreNum, LidPlayersTerror[a].NumDeath,
                            LidPlayersTerror[a].ScoreNum));
                    LidPlayersTerror.RemoveAt(a);
                }
            }
        }
        CalculateScoreAndSortLidBoard();
        if (PhotonNetwork.isMasterClient)
            GetComponent<PhotonView>().RPC("ChangeCommandOfPlayerOnClient", PhotonTargets.All, IDPlayer, IDCommand);
    }


    /// <summary>
    /// Records the victim before the killer, and each step creates an entry if the player has none,
    /// so a kill between unknown players still gives two entries.
    /// </summary>
    public void RenewLeadBoardInfo(string IDPlayerKilled, string IDCommandKilled, string KilledPlayer,
        string IDPlayerKiller, string IDCommandKiller, string Killer)
    {
        Debug.Log("Renew LeedboardInfo");
        AddOrModifyKilled(IDPlayerKilled, IDCommandKilled, KilledPlayer);
        AddOrModifyKiller(IDPlayerKiller, IDCommandKiller, Killer);
        CalculateScoreAndSortLidBoard();
    }


    /// <summary>
    /// Adds one kill to an existing entry, or creates an entry whose sixth argument is 1. A team ID
    /// other than "Terror" or "Contra" changes nothing.
    /// </summary>
    public void AddOrModifyKiller(string IDPlayer, string IDCommand, string Killer)
    {
        if (IDCommand == "Terror")
        {
            for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
            {
                if (LidPlayersTerror[a].IDPlayer == IDPlayer)
                {
                    LidPlayersTerror[a].NumKilled += 1;
                    return;
                }
            }
            LidPlayersTerror.Add(new LeedPlayers(IDPlayer, IDCommand, Killer, 0, 0, 1));
        }
        if (IDCommand == "Contra")
        {
            for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
            {
                if (LidPlayersContra[a].IDPlayer == IDPlayer)
                {
                    LidPlayersContra[a].NumKilled += 1;
                    return;
                }
            }
            LidPlayersContra.Add(new LeedPlayers(IDPlayer, IDCommand, Killer, 0, 0, 1));
        }
    }


    /// <summary>
    /// Adds one death and marks the player dead, creating the entry if needed. The dead flag is
    /// what CheckNumLiveContras and CheckNumLiveTerrors count.
    /// </summary>
    public void AddOrModifyKilled(string IDPlayer, string IDCommand, string KilledPayer)
    {
        if (IDCommand == "Terror")
        {
            for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
            {
                if (LidPlayersTerror[a].IDPlayer == IDPlayer)
                {
                    LidPlayersTerror[a].NumDeath += 1;
                    LidPlayersTerror[a].isDead = true;
                    return;
                }
            }
            LidPlayersTerror.Add(new LeedPlayers(IDPlayer, IDCommand, KilledPayer, 0, 1, 0));
            LidPlayersTerror[LidPlayersTerror.Count - 1].isDead = true;
        }
        if (IDCommand == "Contra")
        {
            for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
            {
                if (LidPlayersContra[a].IDPlayer == IDPlayer)
                {
                    LidPlayersContra[a].NumDeath += 1;
                    LidPlayersContra[a].isDead = true;
                    return;
                }
            }
            LidPlayersContra.Add(new LeedPlayers(IDPlayer, IDCommand, KilledPayer, 0, 1, 0));
            LidPlayersContra[LidPlayersContra.Count - 1].isDead = true;
        }
    }
    /// <summary>
    /// Marks the player dead without changing any counts. The master sends the mirror RPC before
    /// updating its own list, and no re-sort happens here.
    /// </summary>
    public void DeadSuicidedPlayer(string IDPlayer, string IDCommand, string KilledPayer)
    {
        if (PhotonNetwork.isMasterClient)
            GetComponent<PhotonView>().RPC("DeadSuicidedPlayerOnClient", PhotonTargets.All, IDPlayer, IDCommand, KilledPayer);
        if (IDCommand == "Terror")
        {

            for (int a = 0; a <= LidPlayersTerror.Count - 1; a++)
            {
                if (LidPlayersTerror[a].IDPlayer == IDPlayer)
                {
                    LidPlayersTerror[a].isDead = true;
                    return;
                }
            }
            LidPlayersTerror.Add(new LeedPlayers(IDPlayer, IDCommand, KilledPayer, 0, 0, 0));
            LidPlayersTerror[LidPlayersTerror.Count - 1].isDead = true;
        }
        if (IDCommand == "Contra")
        {
            for (int a = 0; a <= LidPlayersContra.Count - 1; a++)
            {
                if (LidPlayersContra[a].IDPlayer == IDPlayer)
                {
                    LidPlayersContra[a].isDead = true;
                    return;
                }
            }
            LidPlayersContra.Add(new LeedPlayers(IDPlayer, IDCommand, KilledPayer, 0, 0, 0));
            LidPlayersContra[LidPlayersContra.Count - 1].isDead = true;
        }
    }
    /// <summary>
    /// Clears the dead flag on every entry in both teams, and the master mirrors this to all
    /// clients.
    /// </summary>
    public void UndeadAllPalyers()
    {
        for (int i = LidPlayersContra.Count - 1; i >= 0; i--)
        {
            LidPlayersContra[i].isDead = false;
        }
        for (int i = LidPlayersTerror.Count - 1; i >= 0; i--)
        {
            LidPlayersTerror[i].isDead = false;
        }
        if (PhotonNetwork.isMasterClient)
            GetComponent<PhotonView>().RPC("UndeadAllPalyersOnClient", PhotonTargets.All);
    }

    /// <summary>
    /// Counts the entries not marked dead. An empty list returns 0, which SendKill treats as that
    /// team being wiped out.
    /// </summary>
    public int CheckNumLiveContras()
    {
        var LiveContras = 0;
        for (int i = LidPlayersContra.Count - 1; i >= 0; i--)
        {
            if (!(LidPlayersContra[i].isDead))
            {
                LiveContras += 1;
            }
        }
        return LiveContras;
    }
    public int CheckNumLiveTerrors()
    {
        var LiveTerrors = 0;
        for (int i = LidPlayersTerror.Count - 1; i >= 0; i--)
        {
            if (!(LidPlayersTerror[i].isDead))
            {
                LiveTerrors += 1;
            }
        }
        return LiveTerrors;
    }
    /// <summary>
    /// The score is the kill count alone, so deaths never lower it. The parameterless Sort uses the
    /// ordering that LeedPlayers defines, and OptionsGame.Instance must exist for the refresh call.
    /// </summary>
    public void CalculateScoreAndSortLidBoard()
    {
        for (int i = LidPlayersContra.Count - 1; i >= 0; i--)
        {
            LidPlayersContra[i].ScoreNum = LidPlayersContra[i].NumKilled;
        }
        for (int i = LidPlayersTerror.Count - 1; i >= 0; i--)
        {
            LidPlayersTerror[i].ScoreNum = LidPlayersTerror[i].NumKilled;
        }
        LidPlayersContra.Sort();
        LidPlayersTerror.Sort();
        OptionsGame.Instance.ShapeOptionsLidboard();
        foreach (LeedPlayers MyEntry in LidPlayersContra)
        {
            Debug.Log("Contra Player ID: " + MyEntry.IDPlayer + " Name: " + MyEntry.NamePlayer + " Kill " + MyEntry.ScoreNum + " Killed " + MyEntry.NumDeath);
        }
        foreach (LeedPlayers MyEntry in LidPlayersTerror)
        {
            Debug.Log("Terror Player ID: " + MyEntry.IDPlayer + " Name: " + MyEntry.NamePlayer + " Kill " + MyEntry.ScoreNum + " Killed " + MyEntry.NumDeath);
        }
    }


    /// <summary>
    /// Sends one RPC per entry, Terror first and then Contra, and ShapeOptionsLidboard last so that
    /// it follows all the entries.
    /// </summary>
    public void SendOptionsWindowLidboardAllPlayers()
    {
        foreach (LeedPlayers MyEntry in LidPlayersTerror)
        {
            GetComponent<PhotonView>().RPC("OptionsLidboardEntry", PhotonTargets.All, MyEntry.NamePlayer,
                MyEntry.IDPlayer, MyEntry.ID, MyEntry.ScoreNum, MyEntry.NumDeath, MyEntry.isDead);
        }
        foreach (LeedPlayers MyEntry in LidPlayersContra)
        {
            GetComponent<PhotonView>().RPC("OptionsLidboardEntry", PhotonTargets.All, MyEntry.NamePlayer,
                MyEntry.IDPlayer, MyEntry.ID, MyEntry.ScoreNum, MyEntry.NumDeath, MyEntry.isDead);
        }
        GetComponent<PhotonView>().RPC("ShapeOptionsLidboard", PhotonTargets.All);
    }
    /// <summary>
    /// Same sequence as SendOptionsWindowLidboardAllPlayers, but sent only to one player, as
    /// AskAbilityNewPlayer does for a joining player.
    /// </summary>
    public void SendOptionsWindowLidboardToPlayer(PhotonPlayer player)
    {
        foreach (LeedPlayers MyEntry in LidPlayersTerror)
        {
            GetComponent<PhotonView>().RPC("OptionsLidboardEntry", player, MyEntry.NamePlayer,
                MyEntry.IDPlayer, MyEntry.ID, MyEntry.ScoreNum, MyEntry.NumDeath, MyEntry.isDead);
        }
        foreach (LeedPlayers MyEntry in LidPlayersContra)
        {
            GetComponent<PhotonView>().RPC("OptionsLidboardEntry", player, MyEntry.NamePlayer,
                MyEntry.IDPlayer, MyEntry.ID, MyEntry.ScoreNum, MyEntry.NumDeath, MyEntry.isDead);
        }
        GetComponent<PhotonView>().RPC("ShapeOptionsLidboard", player);
    }
    public void SendLidboardToAllPlayers()
    {
        // Each team list goes out whole as one byte array, and ShapeLidboard follows so receivers
        // build the board after the data has arrived.
        GetComponent<PhotonView>().RPC("AllLidboard", PhotonTargets.All, SerializeLidPlayers(LidPlayersContra),
            SerializeLidPlayers(LidPlayersTerror));
        GetComponent<PhotonView>().RPC("ShapeLidboard", PhotonTargets.All);
    }
    public byte[] SerializeLidPlayers(List<LeedPlayers> MyPlayers)
    {
        // BinaryFormatter writes the whole list graph, so every type reachable from LeedPlayers
        // must be serializable.
        var formatter = new BinaryFormatter();
        var stream = new MemoryStream();
        formatter.Serialize(stream, MyPlayers);
        return stream.ToArray();
    }

    public List<LeedPlayers> DeserializeLidPalyers(byte[] bytes)
    {
        // Expects bytes produced by SerializeLidPlayers. The binder rejects any other type named
        // in the stream by throwing a SerializationException.
        var formatter = new BinaryFormatter();
        formatter.Binder = new LeedPlayersBinder();
        var stream = new MemoryStream(bytes);
        return (List<LeedPlayers>)formatter.Deserialize(stream);
    }
    /// <summary>
    /// Rebuilds the list from scratch: it merges both teams, walking each from its last index down,
    /// then sorts the result with the LeedPlayers ordering.
    /// </summary>
    public void CreateAllPlayersLeedBoardForDM()
    {
        AllLidPlayersDM.Clear();
        for (int i = LidPlayersContra.Count - 1; i >= 0; i--)
        {
            Instance.AllLidPlayersDM.Add(LidPlayersContra[i]);
        }
        for (int i = LidPlayersTerror.Count - 1; i >= 0; i--)
        {
            AllLidPlayersDM.Add(LidPlayersTerror[i]);
        }
        AllLidPlayersDM.Sort();
    }

    //==========Only leaderboard types may be read from the network
    private sealed class LeedPlayersBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the named type and accepts only the leaderboard list, its element type, the
        /// element array that the list stores internally, primitives and strings. Any other name,
        /// including one that cannot be resolved, throws.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type == typeof(List<LeedPlayers>) || type == typeof(LeedPlayers) ||
                                 type == typeof(LeedPlayers[]) || type.IsPrimitive || type == typeof(string)))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in leaderboard data: " + typeName);
        }
    }
}
//============================================================
