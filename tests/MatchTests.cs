/*
 * Plays level 1 as the local player Ann (Contra), usually as the Photon master, in several game
 * modes. It checks PhotonServer's team boards, the scoreboard and end-of-round UI, the round
 * clock, respawns and remote avatars. Network messages are fed to Do as command lines, outgoing
 * RPCs are checked as lines in the shared Log, and UnityHost.Run advances time for delayed
 * effects. Match sets GameInfo and the master flag before Load. Some tests flip isMasterClient
 * partway through to check which side acts on a message.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
    // Level 1 as this peer (Ann, Contra) would enter it.
    static void Match(string mode, bool master = true, string lang = "EN")
    {
        GameInfo.GameMode = mode;
        GameInfo.GameMap = "Dusty";
        GameInfo.PlayerName = "Ann";
        GameInfo.PlayerID = "Contra";
        GameInfo.Lang = lang;
        LobbyInventory.LevelSilverCoins = 0;
        PhotonNetwork.isMasterClient = master;
        Load(1);
    }

    // The master starts the round, then the lines arrive.
    static void Round(string mode, params string[] lines)
    {
        Match(mode);
        Do("ChooseComand StartRound");
        Do(lines);
    }

    static PhotonServer Server => PhotonServer.Instance;
    /// <summary>
    /// Formats a team as name, score, "/", deaths, and an x for a dead player. For example, Ann1/2x
    /// means one kill, two deaths, currently dead. Entries appear in list order.
    /// </summary>
    static string Board(List<LeedPlayers> team) => string.Join(",", team.Select(p => p.NamePlayer + p.ScoreNum + "/" + p.NumDeath + (p.isDead ? "x" : "")));
    static string Texts(Transform t) => string.Join(" ", t.GetComponentsInChildren<Text>().Select(x => x.text).Where(x => x.Trim() != ""));
    /// <summary>
    /// Skips destroyed rows and joins the non-blank texts of each row's first child, e.g. "Ann 1 0"
    /// for name, score and deaths.
    /// </summary>
    static string[] Rows(GameObject items) => items.transform.Cast<Transform>().Where(r => r).Select(r => Texts(r.GetChild(0))).ToArray();
    static Text Win => GameUI.Instance.CommandWinPanelGO.GetComponentInChildren<Text>();
    const string Bob = "Network AddPlayerLeedboard 2 Bob Terror";
    /// <summary>
    /// Bob (id 2, Terror) is killed by Ann (id 1, Contra) with an AK47.
    /// </summary>
    const string AnnKillsBob = "Network SendKill Bob 2 Terror 100 AK47 Ann Contra 1 5 false";

    [Fact]
    public void MasterKeepsTheBoardAndSendsItToJoiningPlayers()
    {
        string cidKillsAnn = "Network SendKill Ann 1 Contra 100 AK47 Cid Terror 3 5 false";
        // Bob is added twice but listed once, while the repeated Cid kill counts twice: Cid has 2
        // kills and Ann 2 deaths.
        Round("TDM", Bob, Bob, "Network AddPlayerLeedboard 3 Cid Terror", AnnKillsBob, cidKillsAnn, cidKillsAnn, "Network DeadSuicidedPlayer 2 Terror Bob");
        Assert.Equal(("Ann1/2x", "Cid2/0,Bob0/1x"), (Board(Server.LidPlayersContra), Board(Server.LidPlayersTerror)));
        // Bob moves to Contra, everyone is revived, Cid is removed and player 4 joins. The master
        // then sends player 4 a spawn, Bob's board entry and a closing ShapeOptionsLidboard.
        Do("Network ChangeCommandOfPlayer 2 Contra", "Network UndeadAllPalyers", "Network DeleteLeedBoardEntry 3", "Network AskAbilityNewPlayer 4");
        Assert.Equal(("Ann1/2,Bob0/1", ""), (Board(Server.LidPlayersContra), Board(Server.LidPlayersTerror)));
        Assert.Contains("RPC sent: SpawnNewPlayer to Player 4 (", Log);
        Assert.Contains("RPC sent: OptionsLidboardEntry to Player 4 (Bob, 2, Contra, 0, 1, False)", Log);
        Assert.Contains("RPC sent: ShapeOptionsLidboard to Player 4 ()", Log);
    }

    [Fact]
    public void ScoreboardMovesAPlayerWhoChangesTeamUnderTheNewHeader()
    {
        Round("TDM", Bob, "Network AddPlayerLeedboard 3 Cid Terror", AnnKillsBob, "Network ChangeCommandOfPlayer 2 Contra");
        // Rows list the red header and the Terror players, then the blue header and the Contra
        // players. Each header carries its team size.
        Assert.Equal(new[] { "Red Team - 1", "Cid 0 0", "Blue Team - 2", "Ann 1 0", "Bob 0 1" }, Rows(OptionsGame.Instance.ItemContainer));
        Do("Network ChangeCommandOfPlayer 1 Terror");
        // Once Ann turns Terror, her row moves under the red header and both team counts change.
        Assert.Equal(new[] { "Red Team - 2", "Ann 1 0", "Cid 0 0", "Blue Team - 1", "Bob 0 1" }, Rows(OptionsGame.Instance.ItemContainer));
    }

    [Fact]
    public void ClientFollowsTheMastersBoardChangesOnly()
    {
        Match("TDM", master: false);
        // As a client, the master's board messages are applied. The duplicate Bob entry is listed
        // once, Renew credits Bob with Ann's kill (3 becomes 4), and the suicide marks Bob dead.
        Do("Network OptionsLidboardEntry Bob 2 Terror 3 1 false", "Network OptionsLidboardEntry Bob 2 Terror 3 1 false",
            "Network OptionsLidboardEntry Ann 1 Contra 0 0 false", "Network RenewLeadBoardInfoOnClient 1 Contra Ann 2 Terror Bob",
            "Network DeadSuicidedPlayerOnClient 2 Terror Bob");
        Assert.Equal("Bob4/1x", Board(Server.LidPlayersTerror));
        Do("Network UndeadAllPalyersOnClient", "Network ChangeCommandOfPlayerOnClient 2 Contra", "Network DeleteLeedBoardEntryOnClient 1");
        Assert.Equal("Bob4/1", Board(Server.LidPlayersContra));
        // Once this peer is master, the client-side delete and clear are ignored and Bob stays.
        PhotonNetwork.isMasterClient = true;
        Do("Network DeleteLeedBoardEntryOnClient 2", "Network OptionsLidboardClear");
        Assert.Equal("Bob4/1", Board(Server.LidPlayersContra));
    }

    [Theory]
    [InlineData("RU", "TDM", "Красная команда - 1 игроков", "Синяя команда - 2 игроков")]
    [InlineData("UA", "Infection", "Заражені - 1 гравців", "Ті, хто вижив - 2 гравців")]
    [InlineData("EN", "Classic", "Red Team - 1", "Blue Team - 2")]
    public void ScoreboardListsEachTeamUnderItsHeader(string lang, string mode, string red, string blue)
    {
        Match(mode, lang: lang);
        Do("ChooseComand StartRound", Bob, "Network AddPlayerLeedboard 3 Cid Contra", "Network SendKill Ann 1 Contra 100 AK47 Cid Contra 3 5 false");
        GameObject items = OptionsGame.Instance.ItemContainer;
        // Headers use the chosen language. Cid's kill of his own teammate Ann still gives him 1
        // kill and Ann 1 death.
        Assert.Equal(new[] { red, "Bob 0 0", blue, "Cid 1 0", "Ann 0 1" }, Rows(items));
        Color Name(int row) => items.transform.GetChild(row).GetChild(0).GetComponentInChildren<Text>().color;
        // Red rows are red except in Infection. Blue rows are blue, while the local player's own
        // row (Ann) is green.
        Assert.Equal(mode != "Infection", Name(0) == Color.red && Name(1) == Color.red);
        Assert.Equal(new[] { Color.blue, Color.blue, Color.green }, new[] { Name(2), Name(3), Name(4) });
    }

    [Theory]
    [InlineData("TDM", "Contra", "Contra", "Terror", "Terror")]
    [InlineData("TDM", "Terror", "Terror", "", "Terror")]
    [InlineData("DM", "Contra", "Terror", "Contra", "Contra")]
    [InlineData("Infection", "Contra", "Terror", "Terror", "Terror")]
    public void MasterBalancesTheTeamsOnRespawn(string mode, string bobAndCid, string asked, string given, string cidTeam)
    {
        // With three Contras against none, Cid's Contra request is answered with Terror. With two
        // Terrors and one Contra, his Terror request gets an empty team and he stays Terror. In DM
        // he is respawned as Contra despite asking for Terror. In Infection the Terror request is
        // granted.
        Round(mode, "Network AddPlayerLeedboard 2 Bob " + bobAndCid, "Network AddPlayerLeedboard 3 Cid " + bobAndCid, "Network AskRebornPlayer 3 " + asked);
        Assert.Contains("RPC sent: ReSpawnPlayer to Player 3 (" + given + ")", Log);
        Assert.Contains(cidTeam == "Terror" ? Server.LidPlayersTerror : Server.LidPlayersContra, p => p.NamePlayer == "Cid");
    }

    [Fact]
    public void ClientSpawnsWhereTheMasterSaysAndIsToldOfATeamChange()
    {
        Match("TDM", master: false);
        Do("Network SpawnNewPlayer Terror Classic Dusty");
        Transform me = PlayerControl.Instance.transform;
        // The spawn message sets the game mode and places the player at (20, 40, 20).
        Assert.Equal(("Classic", new Vector3(20, 40, 20)), (GameInfo.GameMode, me.position));
        PlayerControl.Instance.Life = 0;
        Do("Network ReSpawnPlayer Terror");
        // ReSpawnPlayer refills life to 100, sets the team and moves the player to (-20, 40, -20).
        // The autobalance notice it shows hides after about three seconds.
        Assert.Equal(("Terror", 100f, new Vector3(-20, 40, -20)), (GameInfo.PlayerID, PlayerControl.Instance.Life, me.position));
        Assert.Equal("AUTOBALANCE: Team changed!", GameUI.Instance.ServiceInfoGO.GetComponentInChildren<Text>().text);
        UnityHost.Run(3.1f);
        Assert.False(GameUI.Instance.ServiceInfoGO.activeSelf);
    }

    [Theory]
    [InlineData("TDM", true)]
    [InlineData("Classic", false)]
    public void MastersClockAndCountsReachClientsAndAnEmptyTeamEndsTheRound(string mode, bool ends)
    {
        Round(mode);
        Timer timer = Timer.Instance;
        UnityHost.Run(2.1f);
        // Two seconds of master time bring the clock to 9:58. One Terror loss drops the count to
        // 19, shown as 019:.
        Assert.Equal("9:58", timer.TimeText.text);
        Do("Network DecrementTeamCountToServer 2 Terror");
        Assert.Equal("019:", TeamRespawn.Instance.RespawnTerrorText.text);
        PhotonNetwork.isMasterClient = false;
        // As a client, SetTime and SetTeamCount overwrite the clock, the Contra count (5, shown as
        // 005) and the Terror win count (3).
        Do("Network SetTime 3 7", "Network SetTeamCount 5 1 2 3");
        Assert.Equal((3, 7, "005", 3), (timer.Minutes, timer.Seconds, TeamRespawn.Instance.RespawnContraText.text, TeamWin.Instance.WinTerror));
        // TeamWinMatch raises the Terror wins to 4 and shows Red Team Wins!, so Terror is the red
        // team.
        Do("Network TeamWinMatch Terror 2 4");
        Assert.Equal((4, "Red Team Wins!"), (TeamWin.Instance.WinTerror, Win.text));
        PhotonNetwork.isMasterClient = true;
        Do("Network DecrementTeamCountToServer 2 Terror");
        UnityHost.Run(1.1f);
        // Back as master, the next Terror loss ends the round only in TDM: the win is logged, the
        // end panel opens and WasMaster is set.
        Assert.Equal((ends, ends, ends), (Log.Contains("Counter or terror are win"), GameUI.Instance.EndGamePanelGO.activeSelf, GameInfo.WasMaster));
    }

    [Fact]
    public void FatalHitSendsTheKillAndSetsTheDeathDetails()
    {
        Round("TDM", Bob, "Network SendDamage 1 30 Bob 2 Terror AK47 7 false");
        Assert.Equal(70, PlayerControl.Instance.Life);
        string hit = "Network SendDamage 1 80 Bob 2 Terror AK47 7 true";
        // The same fatal hit arrives twice but is handled once. Contra respawns fall by one to 19,
        // and the board shows a single death and kill.
        Do(hit, hit);
        SpawnDirector d = SpawnDirector.Instance;
        Assert.Equal((0f, 19), (PlayerControl.Instance.Life, TeamRespawn.Instance.RespawnContra));
        // The death details come from the hit's fields: killer, weapon, damage 80, killer level 7
        // and the headshot flag.
        Assert.Equal(("Bob", "AK47", 80, 7, true), (d.DeathNameKiller, d.DeathType, d.DeathDamageToPlayer, d.DeathXPLevKiller, d.KillerHeadshoot));
        Assert.Equal(("Ann0/1x", "Bob1/0"), (Board(Server.LidPlayersContra), Board(Server.LidPlayersTerror)));
        Assert.Equal("Bob AK47 Ann", Texts(KillerPanel.Instance.transform));
        UnityHost.Run(5f);
        Assert.Equal("", Texts(KillerPanel.Instance.transform));
    }

    // Ann (Contra) and Bob (Terror): the killer's silver, a zombie kill, and the round's end when one side has no one alive.
    [Theory]
    [InlineData("DM", "Bob", "AK47", 20, 3, "")]
    [InlineData("Classic", "Bob", "AK47", 20, 5, "Blue Team Wins!")]
    [InlineData("Classic", "Ann", "Zombie", 20, 0, "Red Team Wins!")]
    [InlineData("Infection", "Ann", "Zombie", 20, 0, "Infected Wins! zombie")]
    [InlineData("Infection", "Ann", "AK47", 20, 0, "Infected Wins!")]
    [InlineData("Infection", "Bob", "AK47", 20, 2, "Survivors Wins!")]
    [InlineData("Invasion", "Ann", "Gob", 20, 0, "Infected Wins! zombie")]
    [InlineData("Invasion", "Bob", "AK47", 0, 1, "Survivors Wins!")]
    [InlineData("Invasion", "Bob", "AK47", 1, 1, "")]
    [InlineData("TDM", "Ann", "Zombie", 20, 0, "")]
    public void KillPaysTheKillerTurnsZombiesAndEndsTheRound(string mode, string killed, string weapon, int terrorRespawns, int silver, string end)
    {
        // When Ann kills Bob she earns silver (3 in DM, 5 in Classic, 2 in Infection, 1 in
        // Invasion) and a counted kill. When Ann is the one killed, she earns nothing.
        Round(mode, Bob);
        // In Invasion, 0 Terror respawns left lets Bob's death end the round, while 1 left keeps
        // it going.
        TeamRespawn.Instance.RespawnTerror = terrorRespawns;
        SpawnDirector.Instance.DontRespawnPlayer = true;
        int kills = PlayerPrefs.GetInt("KillsTotal");
        Do(killed == "Ann" ? "Network SendKill Ann 1 Contra 100 " + weapon + " Bob Terror 2 5 false" : AnnKillsBob);
        // Silver and the KillsTotal pref rise only when the kill pays silver.
        Assert.Equal((silver, kills + (silver > 0 ? 1 : 0)), (LobbyInventory.LevelSilverCoins, PlayerPrefs.GetInt("KillsTotal")));
        // The revenue popup shows +silver when silver was paid and is hidden otherwise.
        Assert.Equal(silver > 0 ? "+" + silver : null, GameUI.Instance.GoldRevenueGO.activeSelf ? GameUI.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text : null);
        UnityHost.Run(4.1f);
        Assert.False(GameUI.Instance.GoldRevenueGO.activeSelf);
        // The expected text is the win banner, followed by " zombie" when this peer has become a
        // Terror zombie.
        Assert.Equal(end, (GameUI.Instance.CommandWinPanelGO.activeSelf ? Win.text : "") + (GameInfo.Zombie && GameInfo.PlayerID == "Terror" ? " zombie" : ""));
        // A round that ended must leave respawns unblocked and count two live players. Otherwise
        // respawns stay off and one player stays dead.
        Assert.Equal((end == "", end == "" ? 1 : 2), (SpawnDirector.Instance.DontRespawnPlayer, Server.CheckNumLiveContras() + Server.CheckNumLiveTerrors()));
        UnityHost.Run(4f);
        Assert.False(GameUI.Instance.CommandWinPanelGO.activeSelf);
    }

    [Fact]
    public void RemotePlayersAppearMoveAnimateAndGo()
    {
        string create = "Network CreateInstancePlayer 2 Bob Contra EmptyHand 3 10 40 10 0 0 0 1 false false 0";
        // Bob's create arrives twice and a create for Ann's own id 1 arrives too. Still, only Bob
        // and Cid end up as Enemy objects, and Cid is known only from a move message.
        Round("TDM", create, create, "Network CreateInstancePlayer 1 Ann Contra EmptyHand 3 0 40 0 0 0 0 1 false false 0",
            "Network MoveInstancePlayer 2 Bob Contra AK47 3 13 40 10 false false 0", "Network RotateInstancePlayer 2 Bob Contra AK47 0 1 0 0",
            "Network RotateCameraPlayer 2 Bob Contra AK47 30", "Network MoveInstancePlayer 3 Cid Terror EmptyHand 1 0 40 0 false false 0");
        Dictionary<string, AvatarAnim> all = SpawnDirector.Instance.RemotePlayers;
        AvatarAnim bob = all["2"], cid = all["3"];
        Assert.Equal(("Bob", "Enemy", "AK47", true, 2), (bob.name, bob.tag, bob.PlayerAnimation, bob.Walking, GameObject.FindGameObjectsWithTag("Enemy").Length));
        // Bob (Contra) gets the Counter material and a blue name; Cid (Terror) gets a different
        // material.
        Assert.Equal((bob.Counter, Color.blue, true), (bob.PlayerMesh.material, bob.NamePlayerText.color, cid.Counter != cid.PlayerMesh.material));
        UnityHost.Run(1f);
        // After one second Bob has reached the moved-to position and stopped walking. The body
        // rotation and the 30-degree camera pitch land on his transform and head.
        Assert.Equal((new Vector3(13, 40, 10), false), (bob.transform.position, bob.Walking));
        Assert.True(bob.transform.rotation == new Quaternion(0, 1, 0, 0) && bob.Head.localRotation == Quaternion.Euler(30, 0, 0));
        string shot = " 2 12,41,10 0,0,0,1 0,5,10 Bob";
        Do("Network SendAnimationPlayer 2 Grenade", "Network SendCoordinatesGrenade" + shot, "Network SendCoordinatesGob" + shot, "Network SendCoordinatesRocket" + shot,
            "Network SendDamage 3 25 Ann 1 Contra AK47 5 false", "Network HideRemotePlayer 2", "Network SendKill Cid 3 Terror 100 AK47 Ann Contra 1 5 false");
        // Each projectile message spawns its prefab with the sent velocity (0, 5, 10).
        foreach (string name in new[] { "Grenade", "Gob", "Rocket" })
            Assert.Equal(new Vector3(0, 5, 10), GameObject.Find(name + "(Clone)").GetComponent<Rigidbody>().velocity);
        // Damage to Cid plays his sound, HideRemotePlayer deactivates Bob, and the kill of Cid
        // sets his Death animation.
        Assert.Equal(("Grenade", false, true, "Death"), (bob.PlayerAnimation, bob.gameObject.activeSelf, cid.GetComponent<AudioSource>().isPlaying, cid.PlayerAnimation));
        Do("Network ShowRemotePlayer 2");
        Assert.True(bob.gameObject.activeSelf);
        Do("Network OnPhotonPlayerDisconnected 2");
        UnityHost.Run(3f);
        Assert.False(bob);
        // Three seconds after Bob disconnects, his avatar and the rocket are gone.
        Assert.Null(GameObject.Find("Rocket(Clone)"));
    }

    [Fact]
    public void PlayersChooseTeamsAndTheMasterStartsTheRound()
    {
        Match("TDM");
        Do("Network ChooseComandInGame Ann Terror", "Network PlayerChooseComand 2 Bob Contra", "Network AskAllPlayersForChooseComand 3");
        ChooseComand choose = ChooseComand.Instance;
        // Ann's own choice sets her team, and a remote Contra choice joins the blue list.
        Assert.Equal(("Terror", "Ann", "Bob"), (GameInfo.PlayerID, Texts(choose.RedList), Texts(choose.BlueList)));
        Assert.Contains("Player 3 is choosing a team", Log);
        // The master answers a choosing player with each known choice. The last argument is False
        // before the round starts.
        Assert.Contains("RPC sent: LobbyNameCommand to Player 3 (2, Bob, Contra, False)", Log);
        Do("Network OnPhotonPlayerDisconnected 2");
        Assert.Equal("", Texts(choose.BlueList));
        Do("Network RestartMatch");
        Assert.False(ChooseComand.Instance);
        // RestartMatch closes the team choice, spawns the local player at (-20, 40, -20) and shows
        // the time and team panels.
        Assert.Equal(new Vector3(-20, 40, -20), PlayerControl.Instance.transform.position);
        Assert.True(GameUI.Instance.TimePanelGO.activeSelf && GameUI.Instance.TeamPanelGO.activeSelf);
        Do("Network AskAllPlayersForChooseComand 3");
        Assert.Contains("RPC sent: LobbyNameCommand to Player 3 (1, Ann, Terror, True)", Log);
    }

    [Fact]
    public void ClientLearnsTheTeamsAsksToBeSpawnedAndFollowsTheClock()
    {
        Match("DM", master: false);
        // A client asks the master for the team choices as soon as it loads.
        Assert.Contains("RPC sent: AskAllPlayersForChooseComand to MasterClient (Player 1)", Log);
        Do("Network LobbyNameCommand 2 Bob Terror true", "Network LobbyNameCommand 1 Ann Terror true", "Network LobbyNameDelete 2");
        // The entry for the own id 1 sets the local team, and LobbyNameDelete drops Bob from the
        // red list.
        Assert.Equal((true, "Terror", "Ann"), (ChooseComand.Instance.IsStartRound, GameInfo.PlayerID, Texts(ChooseComand.Instance.RedList)));
        Do("ChooseComand StartRound");
        Assert.Contains("RPC sent: AskAbilityNewPlayer to MasterClient (Player 1)", Log);
        Assert.Contains("RPC sent: AskServerTime to MasterClient (Player 1, Ann, Terror)", Log);
        // Starting the round sends the spawn and time requests. In DM only the time panel shows.
        Assert.Equal((true, false), (GameUI.Instance.TimePanelGO.activeSelf, GameUI.Instance.TeamPanelGO.activeSelf));
        Do("Network SetTime 0 1");
        UnityHost.Run(1.1f);
        // As a client, the clock stops at 0:00 without opening the end panel.
        Assert.Equal(("0:00", false), (Timer.Instance.TimeText.text, GameUI.Instance.EndGamePanelGO.activeSelf));
    }

    [Fact]
    public void ClientStartsTheRoundWhenTheMasterRestartsTheMatch()
    {
        Match("TDM", master: false);
        Do("Network RestartMatch");
        Assert.Contains("RPC sent: AskAbilityNewPlayer to MasterClient (Player 1)", Log);
    }

    [Fact]
    public void EndOfRoundBoardPaysTheRoundAndClientPreparesTheAd()
    {
        // Ann (Contra, blue) kills Bob, and a Terror loss follows before the end-of-round board is
        // sent.
        Round("TDM", Bob, AnnKillsBob, "Network DecrementTeamCountToServer 2 Terror");
        int silver = LobbyInventory.SilverCoins;
        Do("Network SendLidboardToAllPlayers");
        LeedBoard board = GameUI.Instance.EndGamePanelGO.GetComponent<LeedBoard>();
        // Each row adds the round pay after the score and deaths: 27 for Ann, 15 for Bob.
        Assert.Equal(new[] { "Blue Team - 1", "Ann 1 0 +    27", "Red Team - 1", "Bob 0 1 +    15" }, Rows(board.ItemContainer));
        // At first the silver rises by 25 while the board shows +27. After the ten-second
        // countdown the total gain is 27, and LevelSilverCoins is back to 0.
        Assert.Equal((silver + 25, "+27"), (LobbyInventory.SilverCoins, Texts(board.GoldRev.transform)));
        UnityHost.Run(2.1f);
        Assert.Equal(("Blue Team Wins!", "New game started in  10"), (Win.text, board.TimerCountDownText.text));
        Assert.Equal((board.ContraWinSND, true), (board.GetComponent<AudioSource>().clip, board.GetComponent<AudioSource>().isPlaying));
        PlayerPrefs.SetInt("GlokShopSelected", 7);
        UnityHost.Run(10f);
        Assert.Equal((0, silver + 27), (LobbyInventory.LevelSilverCoins, LobbyInventory.SilverCoins));
        // After the countdown, the GlokShopSelected pref is rewritten from the shop's Selected
        // flag, replacing the 7 set here.
        Assert.Equal(LobbyInventory.GlokShop.Selected ? 1 : 0, PlayerPrefs.GetInt("GlokShopSelected"));
        Assert.True(Advertiser.Instance.needToShow && board.LoadingEndGame.activeSelf);
        // The ad is marked to be shown, the loading panel opens and an ad cache call is logged.
        Assert.Contains("Appodeal: cache 128", Log);
    }

    [Fact]
    public void DeathmatchIsOneListThatPaysTheTopScorerAndTheFormerMasterOpensANewRoom()
    {
        // In DM, Bob (also Contra) kills Ann. The board is a single list in white with no team
        // headers.
        Round("DM", "Network AddPlayerLeedboard 2 Bob Contra", "Network SendKill Ann 1 Contra 100 AK47 Bob Contra 2 5 false");
        Assert.Equal(new[] { "Bob 1 0", "Ann 0 1" }, Rows(OptionsGame.Instance.ItemContainer));
        Assert.Equal(Color.white, OptionsGame.Instance.ItemContainer.GetComponentInChildren<Text>().color);
        Timer.Instance.Minutes = 0;
        Timer.Instance.Seconds = 1;
        // Setting the clock to one second lets it run out, which ends the round.
        UnityHost.Run(1.1f);
        // The top scorer Bob is paid 503 and Ann 15.
        Assert.Equal(new[] { "Bob 1 0 +    503", "Ann 0 1 +    15" }, Rows(GameUI.Instance.EndGamePanelGO.GetComponent<LeedBoard>().ItemContainer));
        Assert.Equal("Bob Wins!", Win.text);
        UnityHost.Run(8.2f);
        // About eight seconds later this former master requests a new room, and WasMaster is
        // cleared.
        Assert.StartsWith("CreateRoom ", PhotonNetwork.LastRequest);
        Assert.False(GameInfo.WasMaster);
    }

    [Fact]
    public void TouchUiBindsToTheTaggedPlayerOrTheOneGiven()
    {
        Match("TDM");
        UIInit init = UIInit.Instance;
        Do("UIInit AddUIItself");
        // AddUIItself binds the new UI to the event handler of the player tagged as the local
        // player.
        Assert.Same(PlayerControl.Instance.GetComponent<vp_FPPlayerEventHandler>(), init.NewUI.GetComponent<vp_UIManager>().Player);
        vp_FPPlayerEventHandler other = new GameObject("Other").AddComponent<vp_FPPlayerEventHandler>();
        init.AddUISimply(other);
        Assert.Same(other, init.NewUI.GetComponent<vp_UIManager>().Player);
        GameObject ui = init.NewUI;
        PlayerControl.Instance.tag = "Untagged";
        Do("UIInit AddUIItself");
        // With no tagged player, AddUIItself leaves NewUI as the UI bound to Other.
        Assert.Same(ui, init.NewUI);
    }
}
