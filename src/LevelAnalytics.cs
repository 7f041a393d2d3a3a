using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game events for analytics. There is no analytics service here: each event is written to the log.
/// </summary>
public class LevelAnalytics : MonoBehaviour
{

    public static LevelAnalytics Instance { get; private set; }
    public void LogEndRoundOnMap(string map, string mode)
    {
        Debug.Log("Analytics: EndRoundOnMap map=" + map + " mode=" + mode);
    }
    public void LogGetSilver(int silver, string map)
    {
        Debug.Log("Analytics: GetSilver silver=" + silver + " map=" + map);
    }
    public void LogByAmmoSilver(int silver)
    {
        Debug.Log("Analytics: ByAmmoSilver silver=" + silver);
    }
    public void LogByGrenadeSilver(int silver)
    {
        Debug.Log("Analytics: ByGrenadeSilver silver=" + silver);
    }
    public void LogByAmmoInGameInGold()
    {
        Debug.Log("Analytics: ByAmmoInGameInGold");
    }

    void Awake()
    {
        Instance = this;
    }
}
