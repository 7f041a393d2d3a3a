/*
 * Holds the match panels and publishes itself as Instance on Awake. Both panel hides run through
 * Invoke by method name, so renaming HideGoldRevenue or HideServiceInfo stops the hide without a
 * compile error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{

    public static GameUI Instance { get; private set; }
    public bool ChatActive;
    public GameObject CommandWinPanelGO;
    public GameObject EndGamePanelGO;
    public GameObject GoldRevenueGO;
    public GameObject ShopPanelGO;
    public GameObject TeamPanelGO;
    public GameObject TimePanelGO;
    // The service info panel: its Text child shows the message for ServiceInfoTime seconds.
    public GameObject ServiceInfoGO;
    public float ServiceInfoTime = 3f;
    public void RemoveGoldRevenue()
    {
        Invoke("HideGoldRevenue", 1.5f);
    }
    void HideGoldRevenue()
    {
        GoldRevenueGO.SetActive(false);
    }
    public void ShowServiceInfo(string info)
    {
        ServiceInfoGO.SetActive(true);
        ServiceInfoGO.GetComponentInChildren<Text>().text = info;
        Debug.Log("Service info: " + info);
        // Cancelling first restarts the countdown. Messages at 0 s and 2 s with a 3 s time hide
        // the panel at 5 s, not at 3 s.
        CancelInvoke("HideServiceInfo");
        Invoke("HideServiceInfo", ServiceInfoTime);
    }
    void HideServiceInfo()
    {
        ServiceInfoGO.SetActive(false);
    }

    void Awake()
    {
        Instance = this;
    }
}
