using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A block type (on each block prefab), and the block changes: applied here in single player, sent
// to all through PhotonServer with Photon, else through the block server, whose answer comes back
// to the *Multiplayer methods.
public class Voxel : MonoBehaviour
{
    public Transparency VTransparency;

    public static void DestroyBlock(VoxelInfo voxelInfo)
    {
        Change(voxelInfo, 0, false, false);
    }
    public static void PlaceBlock(VoxelInfo voxelInfo, ushort data)
    {
        Change(voxelInfo, data, true, false);
    }
    public static void ChangeBlock(VoxelInfo voxelInfo, ushort data)
    {
        Change(voxelInfo, data, false, true);
    }
    public static void DestroyBlockMultiplayer(VoxelInfo voxelInfo, NetworkPlayer sender)
    {
        Apply(voxelInfo, 0, false);
    }
    public static void PlaceBlockMultiplayer(VoxelInfo voxelInfo, ushort data, NetworkPlayer sender)
    {
        Apply(voxelInfo, data, true);
    }
    public static void ChangeBlockMultiplayer(VoxelInfo voxelInfo, ushort data, NetworkPlayer sender)
    {
        Apply(voxelInfo, data, false);
    }

    static void Change(VoxelInfo voxelInfo, ushort data, bool place, bool change)
    {
        if (!Engine.EnableMultiplayer)
            Apply(voxelInfo, data, place);
        else if (Engine.EnablePhotonNetwork && data == 0)
            PhotonServer.Instance.DestroyBlock(voxelInfo);
        else if (Engine.EnablePhotonNetwork)
            PhotonServer.Instance.PlaceBlock(voxelInfo, data);
        else if (change)
            Engine.BlokyNetwork.GetComponent<BlokyClient>().SendChangeBlock(voxelInfo, data);
        else
            Engine.BlokyNetwork.GetComponent<BlokyClient>().SendPlaceBlock(voxelInfo, data);
    }

    // Sets the voxel; a placed block's type then handles its placing.
    static void Apply(VoxelInfo voxelInfo, ushort data, bool place)
    {
        voxelInfo.chunk.SetVoxel(voxelInfo.index, data, true);
        if (place)
            Engine.GetVoxelGameObject(data).GetComponent<VoxelEvents>().OnBlockPlace(voxelInfo);
    }
}
