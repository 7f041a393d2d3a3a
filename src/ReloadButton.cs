using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReloadButton : MonoBehaviour
{

    public static ReloadButton Instance { get; private set; }
    public Text ClipText;
    // The weapon in the hands keeps its reserve in its shop entry while it is put away.
    public void SaveAmmo()
    {
        LobbyShopItem weapoon = PlayerAnimation.Instance.WeapoonInHands();
        if (weapoon != null)
            weapoon.TotalAmmo = PlayerControl.Instance.TotalAmmo;
    }
    public void LoadAmmo()
    {
        LobbyShopItem weapoon = PlayerAnimation.Instance.WeapoonInHands();
        if (weapoon != null)
            PlayerControl.Instance.TotalAmmo = weapoon.TotalAmmo;
    }
    // "clip/reserve" of a gun in the hands; nothing for anything else.
    public void UpdateClip()
    {
        LobbyShopItem weapoon = PlayerAnimation.Instance.WeapoonInHands();
        ClipText.text = weapoon != null && weapoon.MaxAmmo > 0 ? PlayerControl.Instance.MaxAmmo + "/" + PlayerControl.Instance.TotalAmmo : "";
    }

    void Awake()
    {
        Instance = this;
    }
}
