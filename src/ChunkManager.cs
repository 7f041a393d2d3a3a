using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Keeps this level's chunks by chunk index and spawns the ones around the camera when it starts.
public class ChunkManager : MonoBehaviour
{
    public static int DataReceivedCount;
    public static Dictionary<(int, int, int), Chunk> Chunks = new Dictionary<(int, int, int), Chunk>();

    void Awake()
    {
        Chunks = new Dictionary<(int, int, int), Chunk>();
        DataReceivedCount = 0;
    }

    void Start()
    {
        Index centre = Engine.PositionToChunkIndex(Camera.main.transform.position);
        int d = Engine.Instance.ChunkSpawnDistance;
        for (int x = -d; x <= d; x++)
            for (int y = -d; y <= d; y++)
                for (int z = -d; z <= d; z++)
                    SpawnChunk(centre.x + x, centre.y + y, centre.z + z);
    }

    public static GameObject GetChunk(int x, int y, int z)
    {
        Chunk chunk;
        return Chunks.TryGetValue((x, y, z), out chunk) && chunk != null ? chunk.gameObject : null;
    }

    // The chunk if it exists, else a new one: single player and the master generate its data, a
    // Photon client asks the master for it (SendVoxelData, answered with ReceiveVoxelData).
    public static GameObject SpawnChunk(int x, int y, int z)
    {
        GameObject chunkObject = GetChunk(x, y, z);
        if (chunkObject != null)
            return chunkObject;
        chunkObject = new GameObject("Chunk" + x + "," + y + "," + z);
        chunkObject.transform.position = new Vector3(x, y, z) * Engine.ChunkSideLength;
        Chunk chunk = chunkObject.AddComponent<Chunk>();
        chunk.ChunkIndex = new Index(x, y, z);
        Chunks[(x, y, z)] = chunk;
        if (Engine.EnableMultiplayer && Engine.EnablePhotonNetwork && !PhotonNetwork.isMasterClient)
            PhotonClient.Instance.GetComponent<PhotonView>().RPC("SendVoxelData", PhotonTargets.MasterClient, PhotonNetwork.player, x, y, z);
        else
            Engine.Instance.GenerateChunk(chunk);
        return chunkObject;
    }
}
