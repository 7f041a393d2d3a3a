/*
 * Holds the two teams' respawn counts and writes them to their texts when RenewData is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamRespawn : MonoBehaviour
{

    public static TeamRespawn Instance { get; private set; }
    public int RespawnContra;
    public int RespawnTerror;
    public Text RespawnContraText;
    public Text RespawnTerrorText;
    public void RenewData()
    {
        // The "000" format pads to three digits, so 7 shows as "007"; the Terror text also ends
        // with a colon.
        RespawnContraText.text = RespawnContra.ToString("000");
        RespawnTerrorText.text = RespawnTerror.ToString("000") + ":";
    }

    void Awake()
    {
        Instance = this;
    }
}
