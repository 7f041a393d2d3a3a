using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The voxel ids of one chunk. No mesh is built, so updateMesh changes nothing.
public class Chunk : MonoBehaviour
{
    public Index ChunkIndex;
    public bool VoxelsDone;
    // x runs fastest, then y, then z.
    public ushort[] VoxelData;

    void Awake()
    {
        int s = Engine.ChunkSideLength;
        VoxelData = new ushort[s * s * s];
    }

    bool Contains(int x, int y, int z)
    {
        int s = Engine.ChunkSideLength;
        return x >= 0 && y >= 0 && z >= 0 && x < s && y < s && z < s;
    }

    // An index outside this chunk, as the voxel of the chunk that holds it.
    VoxelInfo Outside(int x, int y, int z, bool spawn)
    {
        int s = Engine.ChunkSideLength;
        return Engine.CellToVoxelInfo(new Index(ChunkIndex.x * s + x, ChunkIndex.y * s + y, ChunkIndex.z * s + z), spawn);
    }

    // Outside this chunk it reads the neighbouring chunk, 0 when that is not spawned.
    public ushort GetVoxel(Index index)
    {
        if (Contains(index.x, index.y, index.z))
        {
            int s = Engine.ChunkSideLength;
            return VoxelData[(index.z * s + index.y) * s + index.x];
        }
        VoxelInfo other = Outside(index.x, index.y, index.z, false);
        return other == null ? (ushort)0 : other.GetVoxel();
    }

    // Outside this chunk it sets the voxel in the neighbouring chunk, spawned if needed.
    public void SetVoxel(int x, int y, int z, ushort data, bool updateMesh)
    {
        if (Contains(x, y, z))
        {
            SetVoxelSimple(x, y, z, data);
            return;
        }
        VoxelInfo other = Outside(x, y, z, true);
        other.chunk.SetVoxelSimple(other.index.x, other.index.y, other.index.z, data);
    }

    public void SetVoxel(Index index, ushort data, bool updateMesh)
    {
        SetVoxel(index.x, index.y, index.z, data, updateMesh);
    }

    public void SetVoxelSimple(int x, int y, int z, ushort data)
    {
        int s = Engine.ChunkSideLength;
        VoxelData[(z * s + y) * s + x] = data;
    }

    public Index GetAdjacentIndex(Index index, Direction direction)
    {
        switch (direction)
        {
            case Direction.up: return new Index(index.x, index.y + 1, index.z);
            case Direction.down: return new Index(index.x, index.y - 1, index.z);
            case Direction.right: return new Index(index.x + 1, index.y, index.z);
            case Direction.left: return new Index(index.x - 1, index.y, index.z);
            case Direction.forward: return new Index(index.x, index.y, index.z + 1);
            default: return new Index(index.x, index.y, index.z - 1);
        }
    }

    public Index PositionToVoxelIndex(Vector3 position)
    {
        return Engine.PositionToCell(position - transform.position);
    }

    public Vector3 VoxelIndexToPosition(Index index)
    {
        return transform.position + new Vector3(index.x, index.y, index.z);
    }
}
