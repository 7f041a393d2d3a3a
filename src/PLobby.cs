using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PLobby : MonoBehaviour
{

    public static PLobby Instance { get; private set; }
    public Text CloudStatusText;
    public GameObject LogInPanel;
    public GameObject MainMenuPanel;
    public float AutorizationWait = 10f;
    string connectionCloudStatus;

    // Shown to the player as soon as it changes.
    public string ConnectionCloudStatus
    {
        get { return connectionCloudStatus; }
        set
        {
            connectionCloudStatus = value;
            if (CloudStatusText) CloudStatusText.text = value;
        }
    }

    // Stage 1: the name and password go to the cloud server, which answers AutorizationRegisterSucess
    // or AutorizationFaled; CloudClient stops the wait by its name.
    public void Autorization(string login, string password)
    {
        Lobby.Instance.LogIn = login;
        ConnectionCloudStatus = "Connecting...";
        CloudClient.Instance.GetComponent<NetworkView>().RPC("Autorization", RPCMode.Server, Network.player, login, password);
        StartCoroutine("CheckAutorization");
    }

    IEnumerator CheckAutorization()
    {
        yield return new WaitForSeconds(AutorizationWait);
        ConnectionCloudStatus = "No answer from the cloud server";
    }

    public void Stage2GetFromCloudInfo()
    {
        CloudClient.Instance.GetComponent<NetworkView>().RPC("GetInventory", RPCMode.Server, Network.player, Lobby.Instance.LogIn);
    }

    public void Stage3OpenMainMenu()
    {
        LogInPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }

    void Awake()
    {
        Instance = this;
    }
}
