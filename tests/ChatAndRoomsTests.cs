/*
 * Checks the in-game chat and the random-room choice. Each test calls Load, then drives Chat,
 * PhotonClient or AllRandomRooms directly and reads back the chat rows, the shared Log and the
 * last Photon request. Chat rows are the children of the Chat object. Every shown line of a split
 * message is its own row, so Lines returns one string per displayed line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatAndRoomsTests : GameTest
{
    /// <summary>
    /// Child 0 of a row's first child holds the sender's name; child 1 holds that row's message
    /// line.
    /// </summary>
    static Text Part(Transform row, int child) => row.GetChild(0).GetChild(child).GetComponent<Text>();

    static string[] Lines() => Chat.Instance.transform.Cast<Transform>().Select(row => Part(row, 1).text).ToArray();

    static void Send(string text)
    {
        Chat.Instance.ChatMessage.text = text;
        Chat.Instance.SendChatMessage();
    }

    [Fact]
    public void ChatMessageIsShownUnderTheSendersNameAndFades()
    {
        Load(1);
        Chat.Instance.OpenEnterChatMessageWindow();
        Assert.True(GameUI.Instance.ChatActive);
        UnityHost.Type("hi all");
        Chat.Instance.SendChatMessage();
        // The sent RPC carries the local name, the team and the text, in that order.
        Assert.Contains("RPC sent: SendChatMessageToAll to Others (" + GameInfo.PlayerName + ", Contra, hi all)", Log);
        Assert.Equal(GameInfo.PlayerName + ":", Part(Chat.Instance.transform.GetChild(0), 0).text);
        Assert.False(GameUI.Instance.ChatActive);
        Assert.Equal("", Chat.Instance.ChatMessage.text);
        PhotonClient.Instance.SendChatMessageToAll("Bob", "Terror", "hello");
        Transform row = Chat.Instance.transform.GetChild(1);
        Assert.Equal("Bob:", Part(row, 0).text);
        Assert.Equal(Color.red, Part(row, 0).color);
        Assert.Equal(new[] { "hi all", "hello" }, Lines());
        // Just over four seconds later both the own row and the received row have faded away.
        UnityHost.Run(4.1f);
        Assert.Empty(Lines());
    }

    [Theory]
    [InlineData(17, 1, 17)]
    [InlineData(50, 3, 5)]
    [InlineData(400, 12, 28)]
    public void MessageIsSplit17Then28AndCutAfter11ExtraLines(int length, int lines, int last)
    {
        Load(1);
        // Builds a repeating a..z text of the given length. With 50 characters the lines are 17 +
        // 28 + 5, so three lines ending in 5. With 400 characters the text is cut at 17 + 11 × 28
        // = 325, giving 12 lines with a last line of 28.
        string text = new string(Enumerable.Range(0, length).Select(i => (char)('a' + i % 26)).ToArray());
        Send(text);
        string[] shown = Lines();
        Assert.Equal(lines, shown.Length);
        Assert.Equal(last, shown[lines - 1].Length);
        Assert.Equal(text.Substring(0, System.Math.Min(length, 17 + 11 * 28)), string.Concat(shown));
    }

    [Fact]
    public void EmptyChatMessageSendsNothing()
    {
        Load(1);
        Chat.Instance.OpenEnterChatMessageWindow();
        UnityHost.Type("");
        Chat.Instance.SendChatMessage();
        Assert.Empty(Lines());
        // An empty text sends nothing and leaves the chat window open.
        Assert.True(GameUI.Instance.ChatActive);
    }

    [Fact]
    public void RandomRoomIsTheFirstFreeOneOfTheSameMaster()
    {
        Load(1);
        string master = GameInfo.MasterID;
        AllRandomRooms rooms = AllRandomRooms.Instance;
        rooms.AddRoom("Other", "other", "Garden", "DM", "", 1, 10, 50, false);
        rooms.AddRoom("Used", master, "Garden", "DM", "", 1, 10, 50, false);
        rooms.AddRoom("Full", master, "Garden", "DM", "", 10, 10, 50, false);
        rooms.AddRoom("Free", master, "Oman", "TDM", "", 2, 10, 80, false);
        // A second room named Free from another master must not replace the first: Single needs
        // exactly one Free, and it keeps the Oman map.
        rooms.AddRoom("Free", "other", "Zero", "DM", "", 0, 10, 10, true);
        rooms.BeingUsedRooms.Add("Used");
        // Other is skipped for its master, Used for being in use and Full for holding 10 of 10
        // players, which leaves Free.
        Assert.True(rooms.ConnectToRandomRoom());
        Assert.Equal("JoinRoom Free", PhotonNetwork.LastRequest);
        Assert.Equal("Oman", rooms.AllRooms.Single(r => r.NameRoom == "Free").MapName);
    }

    [Fact]
    public void NoFittingRoomDisconnectsAndQuitsToTheMainMenu()
    {
        Load(1);
        AllRandomRooms.Instance.AddRoom("Full", GameInfo.MasterID, "Garden", "DM", "", 10, 10, 50, false);
        Assert.False(AllRandomRooms.Instance.ConnectToRandomRoom());
        Assert.Contains("Photon: Disconnect", Log);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(GameObject.Find("GameCanvas"));
    }
}
