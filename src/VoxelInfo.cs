/*
 * Points at one voxel by index inside a chunk. GetVoxel reads its id from the chunk, and
 * GetVoxelType finds the Voxel component on the engine object for that id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VoxelInfo
{
    public Index index;
    public Index adjacentIndex;
    public Chunk chunk;
    public VoxelInfo(Index setIndex, Chunk setChunk)
    {
        index = setIndex;
        chunk = setChunk;
    }
    public ushort GetVoxel()
    {
        return chunk.GetVoxel(index);
    }
    public Voxel GetVoxelType()
    {
        return Engine.GetVoxelGameObject(GetVoxel()).GetComponent<Voxel>();
    }
}
