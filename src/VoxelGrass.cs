using UnityEngine;

public class VoxelGrass : DefaultVoxelEvents {
	/// <summary>
	/// Handles the voxel just placed, where 1 is dirt and 2 is grass. Grass placed under a block
	/// becomes dirt at once.
	/// </summary>
	public override void OnBlockPlace(VoxelInfo voxelInfo) {
		Index up=voxelInfo.chunk.GetAdjacentIndex(voxelInfo.index, Direction.up);
		if(voxelInfo.chunk.GetVoxel(up) != 0){//if there is some voxel on up of the grass
			voxelInfo.chunk.SetVoxel(voxelInfo.index, 1, true);//change grass to dirt
		}
		Index down=new Index(voxelInfo.index.x,voxelInfo.index.y-1,voxelInfo.index.z);
		if(voxelInfo.GetVoxelType().VTransparency == Transparency.solid && voxelInfo.chunk.GetVoxel(down) == 2) {//if grass below gets covered by a solid voxel, change it to dirt
			voxelInfo.chunk.SetVoxel(down, 1, true);
		}
	}
}
