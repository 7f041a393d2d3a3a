/*
 * A serializable record describing one room: its name, master, map, mode, password, player counts,
 * ping and rotation flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RandomRoom
{
    public string NameRoom;
    public string MasterID;
    public string MapName;
    public string ModeName;
    public string Password;
    public int NumPlayers;
    public int MaxPlayers;
    public int Ping;
    public bool NoRotation;
}
