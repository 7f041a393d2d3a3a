// Level part for the voxel world: the Engine object with its settings, the block types (inactive
// prefabs by id), the flat terrain and the chunk manager, a sensor with ColliderEventsSender, and
// the block-server object (both levels). WorldView is the host's eye and hand on the world, which
// has no renderer: it prints voxels, taps a block, places one, grows a tree, sets the network mode.
using System.Linq;
using UnityEngine;

public static partial class Program
{
    static partial void World1()
    {
        Engine.ChunkSideLength = 16;
        Engine.WorldName = "/World";
        Engine.EnableMultiplayer = false;
        Engine.EnablePhotonNetwork = true;
        Engine.SaveVoxelData = true;
        GameObject engineObject = Make("Engine", null, "Engine");
        Engine engine = engineObject.AddComponent<Engine>();
        engine.TerrainGenerator = engineObject.AddComponent<FlatTerrainGenerator>();
        GameObject blocks = MakePanel("Blocks", null, false);
        engine.Blocks = new GameObject[113];
        for (int id = 0; id < engine.Blocks.Length; id++)
        {
            GameObject block = Make("Block" + id, blocks);
            block.AddComponent<Voxel>().VTransparency = id == 0 || id == 13 ? Transparency.transparent
                : id == 8 || id == 9 ? Transparency.semiTransparent : Transparency.solid;
            if (id == 7 || id == 13)
                block.AddComponent<VoxelDoorOpenClose>();
            else if (id == 2)
                block.AddComponent<VoxelGrass>();
            else
                block.AddComponent<DefaultVoxelEvents>();
            engine.Blocks[id] = block;
        }
        engineObject.AddComponent<ChunkManager>();
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(8, 10, 8);
        Make("Sensor").AddComponent<ColliderEventsSender>().transform.position = new Vector3(4, 8, 4);
        Make("World").AddComponent<WorldView>();
    }

    static partial void BlockServer()
    {
        GameObject server = Make("BlockServer");
        server.AddComponent<NetworkView>();
        server.AddComponent<BlokyClient>();
        server.AddComponent<BlokyServer>();
        Engine.BlokyNetwork = server;
        BlockServerParts(server);
    }
}

public class WorldView : MonoBehaviour
{
    // Prints the voxel at a position, its chunk's state and the count of chunk data received.
    public void Show(Vector3 position)
    {
        VoxelInfo info = Engine.PositionToVoxelInfo(position);
        Index c = info.chunk.ChunkIndex;
        Debug.Log("Voxel " + position + " = " + info.GetVoxel() + " (chunk " + c.x + "," + c.y + "," + c.z
            + (info.chunk.VoxelsDone ? " done" : " waiting") + ", data received " + ChunkManager.DataReceivedCount + ")");
    }

    // Prints the ids from y 0 to 24 at x, z.
    public void Column(int x, int z)
    {
        Debug.Log("Column " + x + "," + z + ": " + string.Join(" ", Enumerable.Range(0, 25)
            .Select(y => Engine.PositionToVoxelInfo(new Vector3(x, y, z)).GetVoxel())));
    }

    // A tap with a mouse button on the block at a position, handled by its block type.
    public void Click(int mouseButton, Vector3 position)
    {
        VoxelInfo info = Engine.PositionToVoxelInfo(position);
        info.GetVoxelType().GetComponent<VoxelEvents>().OnMouseDown(mouseButton, info);
    }

    public void Place(Vector3 position, ushort id)
    {
        Voxel.PlaceBlock(Engine.PositionToVoxelInfo(position), id);
    }

    // Grows a tree (Oak, Birch, Pine or Sakura) from local height y in a chunk.
    public void Tree(string kind, int y, Vector3 chunkIndex)
    {
        Chunk chunk = ChunkManager.SpawnChunk((int)chunkIndex.x, (int)chunkIndex.y, (int)chunkIndex.z).GetComponent<Chunk>();
        if (kind == "Oak") TreeGenOak.BuildTree(y, chunk);
        if (kind == "Birch") TreeGenBirch.BuildTree(y, chunk);
        if (kind == "Pine") TreeGenPine.BuildTree(y, chunk);
        if (kind == "Sakura") TreeGenSakura.BuildTree(y, chunk);
    }

    // The Engine's network checkboxes, and whether this peer hosts the block server.
    public void Mode(bool multiplayer, bool photon, bool hostsBlockServer)
    {
        Engine.EnableMultiplayer = multiplayer;
        Engine.EnablePhotonNetwork = photon;
        Network.isServer = hostsBlockServer;
    }
}
