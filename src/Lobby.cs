/*
 * Holds the lobby panels, the blue and red player-name lists, a login, an id and a team-deathmatch
 * flag. Awake publishes Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lobby : MonoBehaviour
{

    public static Lobby Instance { get; private set; }
    public GameObject BluePanel;
    public GameObject RedPanel;
    public GameObject LobbyPanel;
    public GameObject Lobby2Panel;
    public List<string> LobbyPlayersBlueTeam = new List<string>();
    public List<string> LobbyPlayersRedTeam = new List<string>();
    public string LogIn;
    public string ID;
    public bool TeamDeathmatch;

    void Awake()
    {
        Instance = this;
    }
}
