/*
 * Shows the end-of-round banner. WinTeam stores the scores, builds the winner's name in the
 * current language and shows the win panel. HideWinPanel then hides the panel ShowTime seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamWin : MonoBehaviour
{

    public static TeamWin Instance { get; private set; }
    public int WinContra;
    public int WinTerror;
    public float ShowTime = 4f;
    public void WinTeam(string winTeamId, int winContra, int winTerror)
    {
        WinContra = winContra;
        WinTerror = winTerror;
        // In these three modes, the sides are named Infected and Survivors instead of Red and
        // Blue.
        bool infection = GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion";
        string team;
        if (winTeamId == "Terror")
            team = infection ? Lang(MenuLang.InfectedWinRU, MenuLang.InfectedWinUA, "Infected") : Lang(MenuLang.RedTeamWinRU, MenuLang.ReadTeamWinUA, "Red Team");
        else
            team = infection ? Lang(MenuLang.SurvWinRU, MenuLang.SurvWinUA, "Survivors") : Lang(MenuLang.BlueTeamWinRU, MenuLang.BlueWinTeamUA, "Blue Team");
        GameObject panel = GameUI.Instance.CommandWinPanelGO;
        panel.SetActive(true);
        panel.transform.GetChild(0).GetComponent<Text>().text = team + Lang(MenuLang.WinTextRU, MenuLang.WinTextUA, " Wins!");
        Debug.Log("Round won by " + winTeamId + ": Contra " + WinContra + " Terror " + WinTerror);
        // Cancelling first means a second win inside the window restarts the full ShowTime instead
        // of hiding the panel early.
        CancelInvoke("HideWinPanel");
        Invoke("HideWinPanel", ShowTime);
    }

    void HideWinPanel()
    {
        GameUI.Instance.CommandWinPanelGO.SetActive(false);
    }

    static string Lang(string ru, string ua, string en)
    {
        // Any language other than "RU" or "UA" gets the English text.
        return GameInfo.Lang == "RU" ? ru : GameInfo.Lang == "UA" ? ua : en;
    }

    void Awake()
    {
        Instance = this;
    }
}
