using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Hands the player's clicks and looks on to the game's control events.
public class DefaultVoxelEvents : VoxelEvents
{
    public override void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
        GlobalVoxelEvents.OnMouseDown(mouseButton, voxelInfo);
    }
    public override void OnLook(VoxelInfo voxelInfo)
    {
        GlobalVoxelEvents.OnLook(voxelInfo);
    }
    // A solid block placed on grass turns that grass to dirt.
    public override void OnBlockPlace(VoxelInfo voxelInfo)
    {
        Index down = new Index(voxelInfo.index.x, voxelInfo.index.y - 1, voxelInfo.index.z);
        if (voxelInfo.GetVoxelType().VTransparency == Transparency.solid && voxelInfo.chunk.GetVoxel(down) == 2)
            voxelInfo.chunk.SetVoxel(down, 1, true);
    }
}
