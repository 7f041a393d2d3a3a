using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The voxel world's settings and its conversions between positions, chunks and voxels. Voxels are
// unit cubes centred on whole coordinates; chunk (x, y, z) starts at (x, y, z) * ChunkSideLength.
public class Engine : MonoBehaviour
{
    public static string WorldName;
    public static int ChunkSideLength;
    public static bool EnableMultiplayer;
    public static bool EnablePhotonNetwork;
    public static bool SaveVoxelData;
    public static GameObject BlokyNetwork;

    public static Engine Instance { get; private set; }
    // The block types by id; 0 is the empty cell.
    public GameObject[] Blocks;
    public TerrainGenerator TerrainGenerator;
    // How many chunks on each side of the camera's chunk are spawned when the level starts.
    public int ChunkSpawnDistance = 1;

    static string WorldPath;

    void Awake()
    {
        Instance = this;
        UpdateWorldPath();
    }

    public static GameObject GetVoxelGameObject(ushort voxelId)
    {
        return Instance.Blocks[voxelId];
    }

    // The world cell holding a position.
    public static Index PositionToCell(Vector3 position)
    {
        return new Index(Mathf.FloorToInt(position.x + 0.5f), Mathf.FloorToInt(position.y + 0.5f), Mathf.FloorToInt(position.z + 0.5f));
    }

    static int ChunkOf(int cell)
    {
        return Mathf.FloorToInt((float)cell / ChunkSideLength);
    }

    public static GameObject PositionToChunk(Vector3 position)
    {
        Index chunk = PositionToChunkIndex(position);
        return ChunkManager.GetChunk(chunk.x, chunk.y, chunk.z);
    }

    public static Index PositionToChunkIndex(Vector3 position)
    {
        Index cell = PositionToCell(position);
        return new Index(ChunkOf(cell.x), ChunkOf(cell.y), ChunkOf(cell.z));
    }

    // Null when the chunk there is not spawned.
    public static VoxelInfo PositionToVoxelInfo(Vector3 position)
    {
        return CellToVoxelInfo(PositionToCell(position), false);
    }

    // The voxel of a world cell in the chunk that holds it, spawning that chunk when spawn is set;
    // null when it is not spawned.
    public static VoxelInfo CellToVoxelInfo(Index cell, bool spawn)
    {
        int cx = ChunkOf(cell.x), cy = ChunkOf(cell.y), cz = ChunkOf(cell.z);
        GameObject chunk = spawn ? ChunkManager.SpawnChunk(cx, cy, cz) : ChunkManager.GetChunk(cx, cy, cz);
        if (chunk == null)
            return null;
        int s = ChunkSideLength;
        return new VoxelInfo(new Index(cell.x - cx * s, cell.y - cy * s, cell.z - cz * s), chunk.GetComponent<Chunk>());
    }

    public static Vector3 VoxelInfoToPosition(VoxelInfo voxelInfo)
    {
        return voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
    }

    // The first voxel that is not empty on the ray from origin along direction within range;
    // adjacentIndex is the cell the ray came from, in the hit voxel's chunk. Null when nothing is hit.
    public static VoxelInfo VoxelRaycast(Vector3 origin, Vector3 direction, float range)
    {
        Vector3 d = direction.normalized;
        float[] from = { origin.x + 0.5f, origin.y + 0.5f, origin.z + 0.5f };
        float[] dir = { d.x, d.y, d.z };
        int[] cell = new int[3], step = new int[3];
        float[] next = new float[3], delta = new float[3];
        for (int i = 0; i < 3; i++)
        {
            cell[i] = Mathf.FloorToInt(from[i]);
            step[i] = dir[i] > 0 ? 1 : -1;
            delta[i] = dir[i] == 0 ? float.PositiveInfinity : Mathf.Abs(1 / dir[i]);
            next[i] = dir[i] == 0 ? float.PositiveInfinity : (dir[i] > 0 ? cell[i] + 1 - from[i] : from[i] - cell[i]) * delta[i];
        }
        int axis = -1;
        for (float t = 0; t <= range; )
        {
            VoxelInfo info = CellToVoxelInfo(new Index(cell[0], cell[1], cell[2]), false);
            if (info != null && info.GetVoxel() != 0)
            {
                info.adjacentIndex = new Index(info.index.x - (axis == 0 ? step[0] : 0), info.index.y - (axis == 1 ? step[1] : 0), info.index.z - (axis == 2 ? step[2] : 0));
                return info;
            }
            axis = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
            t = next[axis];
            cell[axis] += step[axis];
            next[axis] += delta[axis];
        }
        return null;
    }

    public static void UpdateWorldPath()
    {
        WorldPath = Application.persistentDataPath + WorldName;
    }

    // One file a chunk in the world path, named by its chunk index, holding its compressed data.
    public static void SaveWorld()
    {
        foreach (Chunk chunk in ChunkManager.Chunks.Values)
        {
            Index i = chunk.ChunkIndex;
            File.WriteAllText(WorldPath + "/" + i.x + "," + i.y + "," + i.z, ChunkDataFiles.CompressData(chunk));
        }
    }

    // Every chunk back to its generated data.
    public void WipeWorld()
    {
        foreach (Chunk chunk in ChunkManager.Chunks.Values)
            GenerateChunk(chunk);
    }

    public void GenerateChunk(Chunk chunk)
    {
        System.Array.Clear(chunk.VoxelData);
        TerrainGenerator.chunk = chunk;
        TerrainGenerator.GenerateVoxelData();
        chunk.VoxelsDone = true;
    }
}
