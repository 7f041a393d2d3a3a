// Level part for the lobby (level 0): the lobby object (tag "Lobby": Lobby, PLobby, LobbyInventory),
// the log-in and main menu panels, the server list, the team panels, the map browser and the cloud client.
// BlockServerParts adds what the block-server client reads in each level (a lobby holder in level 1).
// "Net" stands for the servers and the connection: it hands this peer what they send with bytes in it.
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static partial void Lobby0()
    {
        GameObject canvas = Make("LobbyCanvas");
        Lobby lobby = LobbyHolder();
        lobby.gameObject.AddComponent<LobbyInventory>();
        PLobby plobby = lobby.gameObject.AddComponent<PLobby>();
        plobby.CloudStatusText = MakeText("CloudStatus", canvas);
        plobby.LogInPanel = MakePanel("LogInPanel", canvas, true);
        plobby.MainMenuPanel = MakePanel("MainMenuPanel", canvas, false);

        lobby.LobbyPanel = MakePanel("LobbyPanel", canvas, true);
        for (int id = 1; id <= 2; id++)
        {
            ListServer server = Make("Server" + id, lobby.LobbyPanel).AddComponent<ListServer>();
            server.LobbyPort = new NetworkPlayer(id).port;
            server.UsersOnServer = MakeText("Users", server.gameObject);
        }
        lobby.Lobby2Panel = MakePanel("Lobby2Panel", canvas, false);
        lobby.BluePanel = Make("BluePanel", lobby.Lobby2Panel);
        lobby.RedPanel = Make("RedPanel", lobby.Lobby2Panel);

        MapBrowser maps = Make("MapBrowser", canvas).AddComponent<MapBrowser>();
        maps.MapsPanel = Make("Maps", maps.gameObject);
        maps.MapItem = TextRow("MapItem", MakePanel("LobbyPrefabs", null, false), "Name");

        GameObject cloud = Make("CloudClient");
        cloud.AddComponent<NetworkView>();
        cloud.AddComponent<CloudClient>();
    }

    static Lobby LobbyHolder()
    {
        Lobby lobby = Make("Lobby", null, "Lobby").AddComponent<Lobby>();
        lobby.LogIn = "Player";
        lobby.ID = "Contra";
        return lobby;
    }

    static void BlockServerParts(GameObject server)
    {
        BlokyClient client = server.GetComponent<BlokyClient>();
        client.Enemies = new GameObject[0];
        Make("Net").AddComponent<NetHost>();
        if (Application.loadedLevel == 0)
        {
            client.Lobby3Item = TextRow("Lobby3Item", MakePanel("BlockPrefabs", null, false), "Name");
            return;
        }
        LobbyHolder().TeamDeathmatch = true;
        GameUI ui = GameUI.Instance;
        Inventory inventory = Inventory.Instance;
        inventory.EndGamePanel = ui.EndGamePanelGO;
        inventory.GoldRevenue = ui.GoldRevenueGO;
        inventory.TeamPanelGO = ui.TeamPanelGO;
        inventory.TimerGO = ui.TimePanelGO;
        inventory.LostConnectionPanel = MakePanel("LostConnectionPanel", ui.transform.parent.gameObject, false);
        inventory.LifeText = MakeText("Life", ui.gameObject);
        inventory.HungryText = MakeText("Hungry", ui.gameObject);
        SFXSoundManager sounds = Make("SFXSoundManager").AddComponent<SFXSoundManager>();
        sounds.DeathSND = Make("DeathSND", sounds.gameObject).AddComponent<AudioSource>();
        sounds.ShootDamageSND = Make("ShootDamageSND", sounds.gameObject).AddComponent<AudioSource>();
        GameObject.FindGameObjectWithTag("Player").AddComponent<PlayerAnim>().PlayerAnimation = "Idle";
        client.EnemyPrefab = SpawnDirector.Instance.RemotePlayerPrefab;
    }
}

/// <summary>The servers' side of the legacy network: the connection, and messages carrying bytes.</summary>
public class NetHost : MonoBehaviour
{
    // This peer joins block server id (its port is the one the server list shows).
    public void Connected(int serverId)
    {
        Network.connections = new[] { new NetworkPlayer(serverId) };
    }

    public void Disconnect()
    {
        Network.Disconnect();
    }

    public void Range(int range)
    {
        BlokyClient.UpdatePlayerRange(range);
    }

    // The cloud sends a map file holding the text.
    public void Map(string nameMap, string file, string text)
    {
        Cloud("WriteMap", nameMap, file, Encoding.UTF8.GetBytes(text));
    }

    // The cloud sends the saved inventory: item numbers and quantities as "113,28".
    public void CloudInventory(string items, string quantities)
    {
        Cloud("GetInventoryFromServer", Bytes(items), Bytes(quantities), 100f, 100f, 0f, 0f, 0f, 0, "Contra");
    }

    // The cloud sends the saved prefs: "i:key=1;f:key=2.5;s:key=text".
    public void CloudPrefs(string prefs)
    {
        Cloud("LoadInventoryFromCloud", Encoding.UTF8.GetBytes(prefs.Replace(';', '\n')));
    }

    // The block server sends the saved inventory.
    public void BlockInventory(string items, string quantities, float life, int gold)
    {
        Engine.BlokyNetwork.GetComponent<NetworkView>().RPC("GetInventoryFromServer", Network.player,
            Bytes(items), Bytes(quantities), life, 100f, 0f, 0f, 0f, gold, "Contra");
    }

    // What the lobby shows: the cloud status, the menu, the maps, the team lists and the server list.
    public void Show()
    {
        Lobby lobby = Lobby.Instance;
        PLobby plobby = PLobby.Instance;
        Debug.Log("Cloud status \"" + plobby.CloudStatusText.text + "\"" + (plobby.MainMenuPanel.activeSelf ? ", main menu" : ", log-in")
            + (CloudClient.Instance ? "" : ", no cloud client") + ", maps [" + Rows(MapBrowser.Instance.MapsPanel) + "], blue [" + Rows(lobby.BluePanel)
            + "], red [" + Rows(lobby.RedPanel) + "], servers [" + string.Join(" ", lobby.LobbyPanel.GetComponentsInChildren<ListServer>()
            .Select(s => s.LobbyPort + ":" + s.UsersOnServer.text)) + "]");
        string maps = Application.persistentDataPath + "/Maps";
        if (Directory.Exists(maps))
            Debug.Log("Map files: " + string.Join(" ", Directory.GetFiles(maps, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(maps, f) + "=\"" + File.ReadAllText(f) + "\"")));
    }

    // What the block-server client changed in the match: time, team counts, the player's state, enemies
    // (the boards it fills: Host Board).
    public void Match()
    {
        Inventory inventory = Inventory.Instance;
        TeamRespawn team = inventory.TeamPanelGO.GetComponent<TeamRespawn>();
        Debug.Log("Time " + (inventory.TimerGO.activeSelf ? Timer.Instance.Minutes + ":" + Timer.Instance.Seconds : "hidden") + ", teams "
            + team.RespawnContraText.text + " " + team.RespawnTerrorText.text + ", life " + inventory.LifeText.text + ", gold " + inventory.GoldCoins
            + (inventory.GoldRevenue.activeSelf ? " (+100 shown)" : "") + ", items [" + PlayerView.Items() + "]"
            + (inventory.LostConnectionPanel.activeSelf ? ", connection lost" : "")
            + (SFXSoundManager.Instance.ShootDamageSND.isPlaying ? ", hit sound" : "") + (SFXSoundManager.Instance.DeathSND.isPlaying ? ", death sound" : ""));
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            AvatarAnim avatar = enemy.GetComponent<AvatarAnim>();
            Debug.Log("Enemy " + enemy.name + " (" + avatar.PlayerID + ", " + avatar.ID + ") at " + enemy.transform.position + " to "
                + avatar.PositionPlayer + ", turned " + avatar.RotationPlayer + ", " + avatar.PlayerAnimation);
        }
    }

    static string Rows(GameObject panel)
    {
        return string.Join(" ", panel.transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Text>().text));
    }

    // A saved pref.
    public void Pref(string key)
    {
        Debug.Log("Pref " + key + ": int " + PlayerPrefs.GetInt(key) + ", float " + PlayerPrefs.GetFloat(key) + ", text \"" + PlayerPrefs.GetString(key) + "\"");
    }

    static void Cloud(string rpc, params object[] args)
    {
        CloudClient.Instance.GetComponent<NetworkView>().RPC(rpc, Network.player, args);
    }

    static byte[] Bytes(string list)
    {
        return Inventory.GetBytes(list.Split(',').Select(ushort.Parse).ToList());
    }
}
