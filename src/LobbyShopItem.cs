using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LobbyShopItem
{
    public bool Selected;
    public bool Byed;
    public int Price;
    public int TotalAmmo;
    public float FireRate;
    // The weapon's reach and clip, applied to the player when it goes into the hands.
    public float Range;
    public int MaxAmmo;
}
