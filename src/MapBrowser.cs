using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapBrowser : MonoBehaviour
{

    public static MapBrowser Instance { get; private set; }
    // A row prefab whose first child holds the map's name Text, and the panel the rows go in.
    public GameObject MapItem;
    public GameObject MapsPanel;
    public List<string> Maps = new List<string>();

    // Each file of a map arrives on its own, so a map already listed is skipped.
    public void CreateMap(string nameMap)
    {
        if (Maps.Contains(nameMap))
            return;
        Maps.Add(nameMap);
        GameObject row = Instantiate(MapItem);
        row.transform.GetChild(0).gameObject.GetComponent<Text>().text = nameMap;
        row.transform.SetParent(MapsPanel.transform, false);
    }

    void Awake()
    {
        Instance = this;
    }
}
