// Level parts for the session and the in-game UI: GameInfo, the random rooms, LogIn, the UI holder and its
// panels, the chat with its line prefabs, and the Photon network object.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static partial void Session0()
    {
        MakeSession();
    }

    static partial void Ui1()
    {
        MakeSession();
        GameObject canvas = Make("GameCanvas");
        GameUI ui = Make("GameUI", canvas).AddComponent<GameUI>();
        ui.CommandWinPanelGO = MakePanel("CommandWinPanel", canvas, false);
        ui.EndGamePanelGO = MakePanel("EndGamePanel", canvas, false);
        ui.GoldRevenueGO = MakePanel("GoldRevenue", canvas, false);
        ui.ShopPanelGO = MakePanel("ShopPanel", canvas, true);
        ui.TeamPanelGO = MakePanel("TeamPanel", canvas, false);
        ui.TimePanelGO = MakePanel("TimePanel", canvas, false);

        // Prefabs sit under an inactive holder: they do not run, and their copies are active.
        GameObject prefabs = MakePanel("Prefabs", null, false);
        Chat chat = Make("Chat", canvas).AddComponent<Chat>();
        chat.ChatMessage = Make("ChatInput", canvas).AddComponent<InputField>();
        chat.NameAndLinePrefab = RowPrefab("NameAndLine", prefabs, "Name", "Message");
        chat.LinePrefab = RowPrefab("Line", prefabs, "Name", "Message");

        GameObject network = Make("Network");
        network.AddComponent<PhotonView>();
        network.AddComponent<PhotonServer>();
        network.AddComponent<PhotonClient>();
    }

    static void MakeSession()
    {
        Make("GameInfo").AddComponent<GameInfo>().gameObject.AddComponent<vp_MPConnection>();
        Make("AllRandomRooms").AddComponent<AllRandomRooms>().BeingUsedRooms = new List<string>();
        Make("LogIn").AddComponent<LogIn>();
    }

    static GameObject MakePanel(string name, GameObject parent, bool active)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(active);
        return panel;
    }

    // A row prefab (a chat line, a scoreboard line): its first child holds one Text per name.
    static GameObject RowPrefab(string name, GameObject parent, params string[] texts)
    {
        GameObject row = Make(name, parent);
        TextRow("Row", row, texts);
        return row;
    }
}
