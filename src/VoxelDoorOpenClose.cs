/*
 * On a left click, swaps a door voxel between ids 13 and 7 and logs the change; other ids and
 * other buttons are ignored.
 */
using UnityEngine;

public class VoxelDoorOpenClose : DefaultVoxelEvents {
	public override void OnMouseDown(int mouseButton,VoxelInfo voxelInfo){
		if(mouseButton == 0){
			if(voxelInfo.GetVoxel() == 13){
				Voxel.ChangeBlock(voxelInfo,7);
				Debug.Log("Close door");
			}else if(voxelInfo.GetVoxel() == 7){
				Voxel.ChangeBlock(voxelInfo,13);
				Debug.Log("Open Door");
			}
		}
	}
}
