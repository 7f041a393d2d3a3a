using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZoomButton : MonoBehaviour
{

    public static ZoomButton Instance { get; private set; }
    // The zoom button, shown only with a sniper rifle in the hands.
    public GameObject ZoomButtonGO;
    public bool Zoomed;
    // The share of the look sensitivity kept while zoomed.
    public float ZoomSensitivity = 0.3f;
    // The zoom button's click.
    public void Zoom()
    {
        Zoomed = !Zoomed;
        CheckSniperOrZoom();
    }
    public void CheckSniperOrZoom()
    {
        bool sniper = PlayerAnimation.Instance.SniperGO.activeSelf || PlayerAnimation.Instance.SWDGO.activeSelf;
        ZoomButtonGO.SetActive(sniper);
        if (!sniper)
            Zoomed = false;
        float sensitivity = Zoomed ? Options.MouseSensevity * ZoomSensitivity : Options.MouseSensevity;
        if (vp_FPInputMobile.Instance != null)
            vp_FPInputMobile.Instance.MouseLookSensitivity = new Vector2(sensitivity, sensitivity);
    }

    void Awake()
    {
        Instance = this;
    }
}
