/*
 * Turns where the main camera looks into voxel actions. Every frame, the voxel within Range gets a
 * look event. Fire is throttled by FireRate, then either passes the button to that voxel's own
 * events or runs a weapon handler chosen by the selected inventory item. Awake publishes Instance
 * so other scripts reach the player through it, and only the three accessors read or write
 * FreeFly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{

    public static PlayerControl Instance { get; private set; }
    public float Life = 100;
    public float Range = 5;
    public float FireRate = 0.25f;
    public int TotalAmmo;
    public int MaxAmmo;
    private bool FreeFly;
    private float NextFireTime;

    public bool CheckFreeFly()
    {
        return FreeFly;
    }
    public void SetFreeFly()
    {
        FreeFly = true;
    }
    public void RemoveFreeFly()
    {
        FreeFly = false;
    }

    // The voxel the main camera looks at within Range, or null.
    VoxelInfo LookedAtVoxel()
    {
        Transform eye = Camera.main.transform;
        return Engine.VoxelRaycast(eye.position, eye.forward, Range);
    }

    static VoxelEvents EventsOf(VoxelInfo voxelInfo)
    {
        return Engine.GetVoxelGameObject(voxelInfo.GetVoxel()).GetComponent<VoxelEvents>();
    }

    void Update()
    {
        VoxelInfo voxelInfo = LookedAtVoxel();
        if (voxelInfo != null)
            EventsOf(voxelInfo).OnLook(voxelInfo);
    }

    /// <summary>
    /// The touch fire and build buttons: a block or the empty hand hands the button to the looked-at
    /// voxel's events (0 digs, 1 builds); a weapon runs its block handler on it.
    /// </summary>
    public void Fire(int mouseButton)
    {
        // The cooldown is taken before the raycast, so a press with nothing in range still spends
        // it: with FireRate 0.25, a press at 1.00 s blocks further presses until 1.25 s.
        if (Time.time < NextFireTime)
            return;
        NextFireTime = Time.time + FireRate;
        VoxelInfo voxelInfo = LookedAtVoxel();
        if (voxelInfo == null)
            return;
        ushort item = NewInventory.Instance.SelectedItem;
        // Item numbers below 113 or above 140 go to the voxel's own events. Inside that range, the
        // listed numbers pick a handler and any other number falls through to OtherWeapoons.
        if (item < 113 || item > 140)
            EventsOf(voxelInfo).OnMouseDown(mouseButton, voxelInfo);
        else if (item == 125 || item == 116 || item == 113 || item == 140)
            GlobalVoxelEvents.KnifeHatchetKatana(voxelInfo);
        else if (item == 122 || item == 117)
            GlobalVoxelEvents.Shotguns(voxelInfo);
        else if (item == 123 || item == 115)
            GlobalVoxelEvents.SniperDEShoot(voxelInfo);
        else if (item == 124 || item == 131)
            GlobalVoxelEvents.Grenade(voxelInfo);
        else if (item == 136)
            GlobalVoxelEvents.Zombie(voxelInfo);
        else if (item == 137)
            GlobalVoxelEvents.Gob(voxelInfo);
        else
            GlobalVoxelEvents.OtherWeapoons(voxelInfo);
    }

    void Awake()
    {
        Instance = this;
    }
}
