// Level part for the match over Photon: the team, time, kill-feed, scoreboard, end-of-round and team
// choice panels, the spawn director with its spawn points and prefabs, the touch UI prefab for UIInit,
// and "Host", which stands for what the lobby and the room decide for this peer.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// For each mode the SpawnDirector gets "Dusty &lt;mode&gt; Contra" and "Dusty &lt;mode&gt;
    /// Terror", so "TDM" gives "Dusty TDM Contra" at (20, 40, 20); "Dusty" matches
    /// GameInfo.GameMap's default.
    /// </summary>
    static readonly string[] Modes = { "TDM", "DM", "Classic", "Infection", "Zombie", "Invasion", "Builder" };

    /// <summary>
    /// Builds the match scene around the existing GameUI. GameUI.Instance must already be set by
    /// its Awake, and an OptionsGame must be in the scene, because both are used without a check.
    /// </summary>
    static partial void Match1()
    {
        GameUI ui = GameUI.Instance;
        // New panels such as the kill feed, the service info and the team choice go on the canvas
        // that holds GameUI's object, beside it rather than inside it.
        GameObject canvas = ui.transform.parent.gameObject;
        // Every template made here is parented under this object rather than the canvas: rows,
        // avatar, projectiles and touch UI.
        GameObject prefabs = MakePanel("MatchPrefabs", null, false);

        Timer timer = ui.TimePanelGO.AddComponent<Timer>();
        timer.Minutes = 10;
        timer.TimeText = MakeText("TimeText", ui.TimePanelGO);
        TeamRespawn team = ui.TeamPanelGO.AddComponent<TeamRespawn>();
        team.RespawnContra = team.RespawnTerror = 20;
        team.RespawnTerrorText = MakeText("RespawnTerrorText", ui.TeamPanelGO);
        team.RespawnContraText = MakeText("RespawnContraText", ui.TeamPanelGO);
        ui.TeamPanelGO.AddComponent<TeamWin>();
        MakeText("WinText", ui.CommandWinPanelGO);
        MakeText("GoldText", ui.GoldRevenueGO);
        // GameUI.ShowServiceInfo writes into the first Text under this panel, which is the
        // ServiceInfoText made on the next line; without that Text the call has nothing to write
        // into.
        ui.ServiceInfoGO = MakePanel("ServiceInfo", canvas, false);
        MakeText("ServiceInfoText", ui.ServiceInfoGO);

        // The feed row's three Texts are made in the order killer, weapon, killed, which is the
        // order KillerPanel.NewKill reads as children 0, 1 and 2.
        Make("KillerPanel", canvas, "KillerPanel").AddComponent<KillerPanel>().LinePrefab = TextRow("KillLine", prefabs, "Killer", "Weapoon", "Killed");

        // Scoreboard rows: the first child holds name, kills, deaths, gold and the gold icon (a header: its text).
        GameObject line = RowPrefab("LeedLine", prefabs, "Name", "Score", "Deaths", "Gold", "GoldIcon");
        GameObject description = RowPrefab("LeedDescription", prefabs, "Description");
        // The options scoreboard and the end-of-round LeedBoard share one pair of row templates,
        // so MatchHost.Board reads both boards the same way.
        OptionsGame options = UnityEngine.Object.FindObjectOfType<OptionsGame>();
        options.LinePrefab = line;
        options.DescriptionPrefab = description;

        GameObject board = ui.EndGamePanelGO;
        LeedBoard leed = board.AddComponent<LeedBoard>();
        board.AddComponent<AudioSource>();
        // Rows land in Items inside Scroll, and MatchHost.Board(true) walks the children of this
        // ItemContainer.
        leed.ItemContainer = Make("Items", Make("Scroll", board));
        leed.LinePrefab = line;
        leed.DescriptionPrefab = description;
        leed.GoldRev = Make("GoldRev", board);
        MakeText("GoldRevText", leed.GoldRev);
        leed.LoadingEndGame = Make("LoadingEndGame", board);
        leed.TimerCountDownText = MakeText("TimerCountDownText", board);
        leed.ContraWinSND = new AudioClip { name = "ContraWin" };
        leed.TerrorWinSND = new AudioClip { name = "TerrorWin" };
        leed.ZombieWinSND = new AudioClip { name = "ZombieWin" };
        leed.DrawSND = new AudioClip { name = "Draw" };

        ChooseComand choose = Make("ChooseComand", canvas).AddComponent<ChooseComand>();
        choose.RedList = Make("RedList", choose.gameObject).transform;
        choose.BlueList = Make("BlueList", choose.gameObject).transform;
        // The name row is itself a Text, because ChooseComand.Fill calls GetComponent<Text> on the
        // instantiated root.
        choose.NamePrefab = MakeText("NameRow", prefabs).gameObject;

        SpawnDirector spawns = Make("SpawnDirector").AddComponent<SpawnDirector>();
        foreach (string mode in Modes)
        {
            Make("Dusty " + mode + " Contra", spawns.gameObject).transform.position = new Vector3(20, 40, 20);
            Make("Dusty " + mode + " Terror", spawns.gameObject).transform.position = new Vector3(-20, 40, -20);
        }
        // This is the remote player template. MatchHost.Show reports its AudioSource as "hit"
        // while that source plays.
        GameObject avatar = Make("RemotePlayer", prefabs);
        AvatarAnim anim = avatar.AddComponent<AvatarAnim>();
        avatar.AddComponent<AudioSource>();
        avatar.AddComponent<BoxCollider>();
        anim.PlayerMesh = Make("Body", avatar).AddComponent<SkinnedMeshRenderer>();
        anim.Counter = new Material(Shader.Find("Standard")) { name = "Counter" };
        anim.NamePlayerText = MakeText("Name", avatar);
        anim.Head = Make("Head", avatar).transform;
        // AvatarAnim.ThrowGrenade passes this template to SpawnDirector.Launch; every projectile
        // template carries a Rigidbody.
        anim.GrenadePrefab = Projectile("Grenade", prefabs);
        spawns.RemotePlayerPrefab = avatar;
        spawns.GobPrefab = Projectile("Gob", prefabs);
        spawns.RocketPrefab = Projectile("Rocket", prefabs);

        UIInit init = Make("UIInit").AddComponent<UIInit>();
        init.UIPrefab = Make("TouchUI", prefabs);
        init.UIPrefab.AddComponent<vp_UIManager>();
        Make("Advertiser").AddComponent<Advertiser>();
        Make("Host").AddComponent<MatchHost>();
    }

    // An object holding one Text child per name.
    static GameObject TextRow(string name, GameObject parent, params string[] texts)
    {
        GameObject row = Make(name, parent);
        foreach (string text in texts) MakeText(text, row);
        return row;
    }

    static GameObject Projectile(string name, GameObject parent)
    {
        GameObject projectile = Make(name, parent);
        projectile.AddComponent<Rigidbody>();
        return projectile;
    }
}

/// <summary>What the lobby and Photon decide for this peer: master or not, and GameInfo's values.</summary>
public class MatchHost : MonoBehaviour
{
    /// <summary>
    /// ChooseComand.StartRound branches on this flag: the master picks spawns and spawns itself,
    /// while the others ask the room for a new player.
    /// </summary>
    public void Master(bool master)
    {
        PhotonNetwork.isMasterClient = master;
    }

    /// <summary>
    /// Writes one public static field of GameInfo by its exact name, with null as the target since
    /// the fields are static. Set("GameMode", "DM") makes GameInfo.GameMode "DM"; Program.Convert
    /// must yield the field's type, such as an int for Experience. An unknown name makes GetField
    /// return null, and SetValue then throws.
    /// </summary>
    public void Set(string field, string value)
    {
        FieldInfo info = typeof(GameInfo).GetField(field);
        info.SetValue(null, Program.Convert(value, info.FieldType));
    }

    /// <summary>
    /// Loads a scene by build index; GameInfo.QuitGame uses index 0.
    /// </summary>
    public void Load(int level)
    {
        Application.LoadLevel(level);
    }

    // The host's eye: prints what the match's panels show.
    public void Show()
    {
        // Needs the GameUI, KillerPanel, UIInit, PlayerControl and SpawnDirector instances to
        // exist. Any inactive panel prints as "-".
        GameUI ui = GameUI.Instance;
        Debug.Log("Time " + Label(ui.TimePanelGO) + ", teams " + Label(ui.TeamPanelGO) + ", win " + Label(ui.CommandWinPanelGO)
            + ", info " + Label(ui.ServiceInfoGO) + ", gold " + Label(ui.GoldRevenueGO) + ", feed " + Label(KillerPanel.Instance.gameObject)
            + ", UI for " + (UIInit.Instance.NewUI ? UIInit.Instance.NewUI.GetComponent<vp_UIManager>().Player.name : "-"));
        Debug.Log("Me: " + GameInfo.PlayerName + " " + GameInfo.PlayerID + (GameInfo.Zombie ? " zombie" : "") + ", life " + PlayerControl.Instance.Life
            + ", at " + PlayerControl.Instance.transform.position + ", silver " + LobbyInventory.LevelSilverCoins + "; killed by " + SpawnDirector.Instance.DeathNameKiller
            + " " + SpawnDirector.Instance.DeathType + " " + SpawnDirector.Instance.DeathDamageToPlayer);
        // Destroyed avatars left in RemotePlayers compare as false and are skipped.
        foreach (AvatarAnim a in SpawnDirector.Instance.RemotePlayers.Values)
            if (a) Debug.Log("Avatar " + a.PlayerID + " " + a.name + " " + a.ID + (a.gameObject.activeSelf ? "" : " hidden") + " at " + a.transform.position
                + " to " + a.PositionPlayer + " anim " + a.PlayerAnimation + " head " + a.Head.localEulerAngles.x + (a.GetComponent<AudioSource>().isPlaying ? " hit" : ""));
        // StartRound destroys the choice panel, after which Instance is a destroyed object that
        // tests false. So this prints only before the round starts.
        if (ChooseComand.Instance)
            Debug.Log("Choice: red [" + Label(ChooseComand.Instance.RedList.gameObject) + "] blue [" + Label(ChooseComand.Instance.BlueList.gameObject) + "]");
    }

    // The rows of the options scoreboard (or the end-of-round board): texts by sibling order, with colours.
    public void Board(bool endOfRound)
    {
        // Prints one log line per row, read from the row's first child.
        Transform items = endOfRound ? GameUI.Instance.EndGamePanelGO.GetComponent<LeedBoard>().ItemContainer.transform : OptionsGame.Instance.ItemContainer.transform;
        foreach (Transform row in items)
            if (row) Debug.Log(Label(row.GetChild(0).gameObject));
    }

    /// <summary>
    /// Joins the Texts of the panel and its active children with " | ", tagging pure red, blue or
    /// green, the colours KillerPanel gives Terror and Contra. A red "Ann" and a white "AK" give
    /// "Ann(red) | AK"; an inactive panel gives "-".
    /// </summary>
    static string Label(GameObject panel)
    {
        if (!panel.activeInHierarchy) return "-";
        string text = "";
        foreach (Text t in panel.GetComponentsInChildren<Text>())
            text += (text == "" ? "" : " | ") + t.text + (t.color == Color.red ? "(red)" : t.color == Color.blue ? "(blue)" : t.color == Color.green ? "(green)" : "");
        return text;
    }
}
