/*
 * Counts the round's remaining time down once per second and shows it as m:ss. On the master,
 * reaching zero ends the round by setting WasMaster and sending the leaderboard to all players.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    public static Timer Instance { get; private set; }
    public int Minutes;
    public int Seconds;
    public bool StartTimer;
    public Text TimeText;
    private float MyTime;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The master's clock runs from the moment its time panel is first shown; clients follow SetTime.
        if (PhotonNetwork.isMasterClient) StartTimer = true;
        MyTime = Time.time;
    }

    void Update()
    {
        // MyTime is reset to each tick's own time, so ticks are at least one second apart; from
        // 1:00, the next tick shows 0:59.
        if (!StartTimer || Time.time < MyTime + 1) return;
        MyTime = Time.time;
        if (Seconds > 0) Seconds--;
        else if (Minutes > 0) { Minutes--; Seconds = 59; }
        TimeText.text = Minutes + ":" + Seconds.ToString("00");
        if (Minutes <= 0 && Seconds <= 0)
        {
            StartTimer = false;
            Debug.Log("Round time is over");
            if (PhotonNetwork.isMasterClient)
            {
                GameInfo.WasMaster = true;
                PhotonServer.Instance.SendLidboardToAllPlayers();
            }
        }
    }
}
