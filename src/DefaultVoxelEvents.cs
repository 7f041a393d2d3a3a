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
}
