/*
 * Sends chat text typed through the on-screen keyboard to PhotonServer, and shows incoming
 * messages as temporary lines under this object. PrintChatMessage adds a name-plus-text row, then
 * continuation rows as needed, and each row is destroyed after 4 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour {

    public GameObject LinePrefab;
    public GameObject NameAndLinePrefab;
    public InputField ChatMessage;
    private TouchScreenKeyboard MyMessage;
    public static Chat Instance { get; private set; }
    public List<GameObject> AllChatItems = new  List<GameObject>();

    void Start ()
    {
        Instance = this;
        // The input field cannot be typed into directly; its text is only filled from the touch
        // keyboard in SendChatMessage.
        ChatMessage.interactable = false;
    }
    public void OpenEnterChatMessageWindow()
    {
        GameUI.Instance.ChatActive = true;
        // The keyboard opens pre-filled with "Hello". GameUI.ChatActive stays true until a
        // non-empty message is sent.
        MyMessage = TouchScreenKeyboard.Open("Hello");
    }
    public void SendChatMessage()
    {
        // MyMessage is null until the keyboard has been opened at least once. In that case,
        // whatever text the field already holds is sent.
        if (MyMessage != null) ChatMessage.text = MyMessage.text;
        if (ChatMessage.text.Length>0)
        {
            GameUI.Instance.ChatActive = false;
            PhotonServer.Instance.SendChatMessage(ChatMessage.text);
            ChatMessage.text = string.Empty;
        }
    }
    public void PrintChatMessage(string NameUser, string CommandUser, string Message)
    {
        GameObject NewMessage = Instantiate(NameAndLinePrefab);
        NewMessage.transform.SetParent(gameObject.transform, false);
        // Each prefab is expected to have a child whose child 0 is the name Text and child 1 is
        // the message Text.
        NewMessage.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = NameUser + ":";
        if (CommandUser == "Terror")
        {
            NewMessage.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.red;
        }
        Destroy(NewMessage, 4);
        // The first row fits 17 characters after the name, and each continuation row fits 28. For
        // a 50-character message: 17 go on the first row, 28 on one continuation row, and the last
        // 5 on another row.
        if (Message.Length <= 17)
        {
            NewMessage.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = Message;
        }
        else
        {
            string NewPart = Message.Substring(0, 17);
            Message = Message.Remove(0, 17);
            NewMessage.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = NewPart;
            // The loop allows at most 11 continuation rows, so only 17 + 11 × 28 = 325 characters
            // can be shown. If the remaining text is exactly used up by a full row, the next pass
            // adds one empty row before it breaks.
            for (int i = 0; i <= 10; i++)
            {
                GameObject NewLine = Instantiate(LinePrefab);
                NewLine.transform.SetParent(gameObject.transform, false);
                Destroy(NewLine, 4);
                if (Message.Length >= 28)
                {
                    NewPart = Message.Substring(0, 28);
                    Message = Message.Remove(0, 28);
                    NewLine.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = NewPart;
                }
                else
                {
                    NewLine.transform.GetChild(0).gameObject.transform.GetChild(1).GetComponent<Text>().text = Message;
                    break;
                }
            }
        }
    }  
}
