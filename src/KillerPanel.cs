/*
 * NewKill adds a row under this panel, colours the names by team and destroys the row after
 * LineTime seconds, so at most a few seconds of kills stay visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KillerPanel : MonoBehaviour
{

    public static KillerPanel Instance { get; private set; }
    // A feed row: its first three children hold the killer, weapon and killed Texts.
    public GameObject LinePrefab;
    public float LineTime = 5f;

    public void NewKill(string killed, string killedTeamId, string killer, string killerTeamId, string weapoon)
    {
        GameObject line = Instantiate(LinePrefab);
        // Passing false keeps the prefab's local layout instead of its world position.
        line.transform.SetParent(transform, false);
        SetText(line.transform.GetChild(0), killer, killerTeamId);
        SetText(line.transform.GetChild(1), weapoon, string.Empty);
        SetText(line.transform.GetChild(2), killed, killedTeamId);
        Destroy(line, LineTime);
        Debug.Log("Kill feed: " + killer + " [" + weapoon + "] " + killed);
    }

    static void SetText(Transform item, string text, string teamId)
    {
        Text label = item.GetComponent<Text>();
        label.text = text;
        // The weapon gets an empty team and any team other than these two, so its Text keeps the
        // prefab's colour.
        if (teamId == "Terror") label.color = Color.red;
        else if (teamId == "Contra") label.color = Color.blue;
    }

    void Awake()
    {
        Instance = this;
    }
}
