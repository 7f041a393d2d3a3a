/*
 * Each frame, finds the voxel under this object. It raises that voxel type's OnBlockEnter when the
 * chunk or index differs from the last reported one, and OnBlockStay otherwise.
 */
using UnityEngine;

public class ColliderEventsSender : MonoBehaviour {

	
	Index LastIndex;
	Chunk LastChunk;
	
	public void Update() {
		GameObject chunkObj=Engine.PositionToChunk(transform.position);
		if(chunkObj == null)//if we are outside engine bounds
			return;
		
		Chunk chunk=chunkObj.GetComponent<Chunk>();
		
		Index index=chunk.PositionToVoxelIndex(transform.position);
		VoxelInfo voxelInfo=new VoxelInfo(index,chunk);
		// A temporary instance supplies the VoxelEvents component and is destroyed at the end of
		// the frame.
		GameObject prototype = Instantiate(Engine.GetVoxelGameObject(voxelInfo.GetVoxel()));
		VoxelEvents events = prototype.GetComponent<VoxelEvents>();
		if(events != null) {
			if(chunk != LastChunk || !index.IsEqual(LastIndex)) {
				events.OnBlockEnter (gameObject,voxelInfo);
			}
			else {
				events.OnBlockStay(gameObject,voxelInfo);
			}
			LastChunk=chunk;
			LastIndex=index;
		}
		Destroy(prototype); 
	}
}
