/*
 * Tests the cloud login and map download, the block-server client's lobby and match messages, the
 * inventory byte format, the keep-alive check and damage handling. Incoming messages are simulated
 * either by calling client methods directly or through Arrive. Outgoing ones are checked as lines
 * in the shared Log. Load picks level 0, the lobby, or level 1, the match, and UnityHost.Run or
 * Frame advances time for delayed effects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    static BlokyClient Client => Engine.BlokyNetwork.GetComponent<BlokyClient>();

    static void Arrive(Component receiver, string rpc, params object[] args)
    {
        // Delivers a server message by calling rpc with args on the receiver's NetworkView,
        // addressed to the local Network.player.
        receiver.GetComponent<NetworkView>().RPC(rpc, Network.player, args);
    }

    [Fact]
    public void CloudClientStoresMapsLogsInAndLoadsTheSavedData()
    {
        Load(0);
        CloudClient cloud = CloudClient.Instance;
        Arrive(cloud, "WriteMap", "Castle", "c0.dat", new byte[] { 1, 2 });
        Arrive(cloud, "WriteMap", "Castle", "c1.dat", new byte[] { 3 });
        Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Maps", "Castle", "c0.dat")));
        Assert.Single(MapBrowser.Instance.MapsPanel.transform.Cast<Transform>());

        PLobby lobby = PLobby.Instance;
        lobby.Autorization("Bob", "pw");
        // With no reply, 11 seconds are enough for the login to report a timeout in the status
        // text.
        UnityHost.Run(11);
        Assert.Equal("No answer from the cloud server", lobby.CloudStatusText.text);
        lobby.Autorization("Bob", "pw");
        Arrive(cloud, "AutorizationFaled", "Username already used");
        // The server's reason "Username already used" is shown as "Name already in use".
        Assert.Equal("Name already in use", lobby.ConnectionCloudStatus);
        lobby.Autorization("Bob", "pw");
        Arrive(cloud, "AutorizationRegisterSucess");
        // After 11 more seconds the status reads Sucess, and the inventory request goes out with 0
        // and the user name.
        UnityHost.Run(11);
        Assert.Equal("Sucess", lobby.ConnectionCloudStatus);
        Assert.Contains("RPC sent: GetInventory to Server (0, Bob)", Log);

        // The two lists pair item numbers with counts: item 28 comes with 50, which ends up in
        // PlayerPrefs as Item28.
        Arrive(cloud, "GetInventoryFromServer", Inventory.GetBytes(new List<ushort> { 113, 28 }), Inventory.GetBytes(new List<ushort> { 1, 50 }), 100f, 100f, 0f, 0f, 0f, 0, "Contra");
        Assert.Equal(new ushort[] { 113, 28 }, Lobby.Instance.GetComponent<LobbyInventory>().TempNumItem);
        Assert.Equal(50, PlayerPrefs.GetInt("Item28"));
        // Each line has the form type:key=value, with f for float, i for int and s for string; a
        // string value may contain a space.
        Arrive(cloud, "LoadInventoryFromCloud", Encoding.UTF8.GetBytes("f:Sens=2\ni:AK47ShopSelected=1\ns:Nick=Bo b\n"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("Sens"));
        Assert.Equal(1, PlayerPrefs.GetInt("AK47ShopSelected"));
        Assert.Equal("Bo b", PlayerPrefs.GetString("Nick"));
        Assert.True(lobby.MainMenuPanel.activeSelf);
        Assert.False(lobby.LogInPanel.activeSelf);

        Network.Disconnect();
        UnityHost.Frame(0.02f);
        Assert.False(CloudClient.Instance);
    }

    [Theory]
    [InlineData("../Evil", "x.dat")]
    [InlineData("Castle", "../x.dat")]
    public void WriteMapRefusesANameOutsideMapsOrItsFolder(string map, string file)
    {
        Load(0);
        CloudClient.Instance.WriteMap(map, file, new byte[] { 1 });
        Assert.Contains("Rejected map file path", Log);
        // Nothing is written anywhere under the data path, and no map is listed.
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.dat", SearchOption.AllDirectories));
        Assert.Empty(MapBrowser.Instance.Maps);
    }

    [Fact]
    public void BlockServerClientListsTheRoomThenRunsTheMatch()
    {
        Load(0);
        Network.connections = new[] { new NetworkPlayer(2) };
        Client.CreatePlayer(new NetworkPlayer(5), Vector3.zero, "Ann", "Contra", "Walk");
        // The same player created twice gives one lobby entry. Ann (Contra) lands in the blue
        // panel and Bob (Terror) in the red one.
        Client.CreatePlayer(new NetworkPlayer(5), Vector3.zero, "Ann", "Contra", "Walk");
        Client.CreatePlayer(new NetworkPlayer(6), Vector3.zero, "Bob", "Terror", "Walk");
        Client.GetPlayerForLobby("7");
        Assert.Equal(1, Lobby.Instance.BluePanel.transform.childCount);
        Assert.Equal(1, Lobby.Instance.RedPanel.transform.childCount);
        Assert.Equal("7", Lobby.Instance.LobbyPanel.GetComponentsInChildren<ListServer>()[1].UsersOnServer.text);
        Client.AutorizationRegisterSucess();
        Assert.Equal(1, Application.loadedLevel);
        UnityHost.Frame(0.02f);

        Inventory inventory = Inventory.Instance;
        Client.SetToD(4, 30);
        Assert.True(inventory.TimerGO.activeSelf);
        Assert.Equal(30, Timer.Instance.Seconds);
        GameUI.Instance.TeamPanelGO.SetActive(true);
        Client.SetTeamCount(12, 9);
        // The Terror count 9 is shown zero-padded to three digits and followed by a colon.
        Assert.Equal("009:", TeamRespawn.Instance.RespawnTerrorText.text);
        inventory.AddInventoryItem(28, 5);
        // The arriving inventory sets the item list and a life of 80; its 500 is the gold that the
        // kill below raises.
        Arrive(Client, "GetInventoryFromServer", Inventory.GetBytes(new List<ushort> { 113 }), Inventory.GetBytes(new List<ushort> { 2 }), 80f, 90f, 1f, 2f, 3f, 500, "Contra");
        Assert.Equal(new ushort[] { 113 }, NewInventory.Instance.NumItem);
        Assert.Equal("80", inventory.LifeText.text);
        Client.NewConnected();
        Assert.Contains("RPC sent: UpdatePlayerPosition to Server (0, 0, 0, 0, (8.0, 8.4, 4.0), Player, Contra, Idle)", Log);

        Client.CreatePlayer(new NetworkPlayer(6), new Vector3(10, 9, 10), "Bob", "Terror", "Walk");
        Client.CreatePlayer(new NetworkPlayer(6), new Vector3(10, 9, 10), "Bob", "Terror", "Walk");
        Client.MovePlayer(new NetworkPlayer(6), new Vector3(11, 9, 10), "Bob", "Terror", "Run");
        GameObject bob = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(new Vector3(11, 9, 10), bob.GetComponent<AvatarAnim>().PositionPlayer);
        Client.PlayerDeath("Bob", "Terror", "Player", "Contra", "AK47");
        // The local Player killing Bob raises gold from 500 to 600. It also shows the revenue
        // panel, plays Bob's death animation and saves the inventory to the server.
        Assert.Equal(600, inventory.GoldCoins);
        Assert.True(inventory.GoldRevenue.activeSelf);
        Assert.Equal("Death", bob.GetComponent<AvatarAnim>().PlayerAnimation);
        Assert.Contains("RPC sent: SetInventory to Server", Log);
        Client.DestroyPlayer(new NetworkPlayer(6));
        UnityHost.Run(3);
        // Three seconds after DestroyPlayer, Bob's object is gone and the revenue panel is hidden.
        Assert.False(bob);
        Assert.False(inventory.GoldRevenue.activeSelf);
        Client.LidboardEntry("Bob", 3, 1);
        Assert.True(inventory.EndGamePanel.activeSelf);
    }

    [Fact]
    public void GetListGivesBackExactlyWhatGetBytesGot()
    {
        var list = new List<ushort> { 0, 1, 255, 256, 65535 };
        byte[] bytes = Inventory.GetBytes(list);
        // Each value takes two bytes, so five values give 10. The values 255, 256 and 65535
        // exercise both bytes and the top of the range.
        Assert.Equal(10, bytes.Length);
        Assert.Equal(list, Inventory.GetList(bytes));
        Assert.Equal(bytes, Inventory.GetBytes(Inventory.GetList(bytes)));
    }

    [Fact]
    public void AMissingLivePacketDisconnectsAndShowsTheLostConnection()
    {
        Load(1);
        GameObject panel = Inventory.Instance.LostConnectionPanel;
        Client.LivePackets();
        Client.SendLivePacket();
        Client.LivePackets();
        // A live packet sent between two checks keeps the connection.
        Assert.DoesNotContain("NOT recived", Log);
        Client.LivePackets();
        // A check with no packet since the previous one disconnects: the message is logged, the
        // lost-connection panel is shown and level 0 is loaded.
        Assert.Contains("Ask Packet NOT recived", Log);
        Assert.True(panel.activeSelf);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void DamageLowersLifeAndOnlyAFatalHitReportsTheDeath()
    {
        Load(1);
        Inventory inventory = Inventory.Instance;
        // Damage for any name other than Player is ignored, so only the second hit counts: 100 -
        // 30 = 70.
        Client.GetDamage("Someone", 30, "Bob", "Terror", "AK47");
        Client.GetDamage("Player", 30, "Bob", "Terror", "AK47");
        Assert.Equal(70, inventory.Life);
        Assert.True(SFXSoundManager.Instance.ShootDamageSND.isPlaying);
        Assert.DoesNotContain("SendDeathState", Log);
        Client.GetDamage("Player", 70, "Bob", "Terror", "AK47");
        Client.GetDamage("Player", 10, "Bob", "Terror", "AK47");
        // The fatal 70 takes life to 0. The later hit of 10 must not report a second death.
        Assert.Single(Log.Split('\n'), l => l.StartsWith("RPC sent: SendDeathState to Server (Player, Contra, Bob, Terror, AK47)"));
        Assert.True(SFXSoundManager.Instance.DeathSND.isPlaying);
        Assert.Equal("0", inventory.LifeText.text);
    }
}
