/*
 * Start asks PhotonClient for every player in the game. The answers arrive through AddPlayer and
 * DeletePlayer, which keep PlayerRed and PlayerBlue keyed by net id and rebuild both lists. Awake
 * sets Instance before Start runs. StartRound then shows the panels the mode needs, spawns the
 * local player and destroys the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The team choice panel before a round.
public class ChooseComand : MonoBehaviour
{

    public static ChooseComand Instance { get; private set; }
    public bool LobbyIsDead;
    public bool IsStartRound;
    public Dictionary<string, string> PlayerRed = new Dictionary<string, string>();
    public Dictionary<string, string> PlayerBlue = new Dictionary<string, string>();
    public Transform RedList;
    public Transform BlueList;
    // A list row: a Text for the player's name.
    public GameObject NamePrefab;

    void Start()
    {
        PhotonClient.Instance.AskAllPlayersInGame();
    }

    public void AddPlayer(string netId, string playerName, string teamId)
    {
        // Removing the id from both teams first means a switching player appears in only one list.
        // AddPlayer("2", "Ann", "Contra") and then ("2", "Ann", "Terror") leaves Ann only in red.
        // Any team other than "Terror" counts as blue.
        PlayerRed.Remove(netId);
        PlayerBlue.Remove(netId);
        if (teamId == "Terror") PlayerRed[netId] = playerName;
        else PlayerBlue[netId] = playerName;
        // The local player's team name is stored as GameInfo.PlayerID, matched by the Photon
        // player ID as a string.
        if (netId == PhotonNetwork.player.ID.ToString()) GameInfo.PlayerID = teamId;
        ShowLists();
    }
    public void DeletePlayer(string netId)
    {
        PlayerRed.Remove(netId);
        PlayerBlue.Remove(netId);
        ShowLists();
    }
    public void PlayerConnected(string netId)
    {
        Debug.Log("Player " + netId + " is choosing a team");
    }
    public void StartRound()
    {
        // Builder hides the timer, and both DM and Builder hide the team panel.
        GameUI.Instance.TimePanelGO.SetActive(GameInfo.GameMode != "Builder");
        GameUI.Instance.TeamPanelGO.SetActive(GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder");
        PhotonClient.Instance.AddPlayerToLeedboard();
        PhotonClient.Instance.AskTime();
        PhotonClient.Instance.AskTeamCount();
        if (PhotonNetwork.isMasterClient)
        {
            SpawnDirector.Instance.SelectOnlyNeedSpawns();
            SpawnDirector.Instance.SpawnPlayer();
        }
        else
        {
            PhotonClient.Instance.AskCreateNewPlayer();
        }
        // Instance still refers to this object, which then compares as false.
        Destroy(gameObject);
    }

    void ShowLists()
    {
        Fill(RedList, PlayerRed);
        Fill(BlueList, PlayerBlue);
    }

    void Fill(Transform list, Dictionary<string, string> players)
    {
        // Destroy is deferred to the end of the frame, so the old rows are gone by the next frame.
        // Rows follow dictionary order and are not sorted.
        foreach (Transform row in list) Destroy(row.gameObject);
        foreach (string playerName in players.Values)
        {
            GameObject row = Instantiate(NamePrefab);
            row.transform.SetParent(list, false);
            row.GetComponent<Text>().text = playerName;
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
