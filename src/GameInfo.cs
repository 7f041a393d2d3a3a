/*
 * Static fields hold the session's identity, team, mode, map, language, experience and the coins
 * each kill earns per mode. MatchHost.Set writes them by name. PlayerID holds a team name,
 * "Contra" or "Terror", as ChooseComand sets it; Instance serves QuitGame, which reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameInfo : MonoBehaviour
{

    public static GameInfo Instance { get; private set; }
    public static string MasterID = "1";
    public static string PlayerID = "Contra";
    public static string PlayerName = "Player";
    public static string PlayerNeedID;
    public static string GameMode = "TDM";
    public static string GameMap = "Dusty";
    public static string Lang = "EN";
    public static bool Zombie;
    public static bool WasMaster;
    public static int Experience;
    public static int PlayerLevel;
    public static int AddedCoinsKillDM = 3;
    public static int AddedCoinsKillInvasion = 1;
    public static int AddedCoinsKillClassic = 5;
    public static int AddedCoinsKillTDM = 2;
    public void QuitGame()
    {
        Application.LoadLevel(0);
    }

    void Awake()
    {
        Instance = this;
    }
}
