/*
 * Checks the voxel world of level 1: its generated terrain and trees, writes across chunk borders,
 * the voxel raycast, block events, and how block changes travel through Photon RPCs or the block
 * server when multiplayer is on. Each fact calls Load first. It reads cells through At and Info
 * and chunks through ChunkAt. Traffic is checked through the RPC lines in Log and by feeding
 * messages in with Do or direct Receive calls. Chunks travel as the string from
 * ChunkDataFiles.CompressData, which DecompressData must turn back into the same voxels.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class VoxelWorldTests : GameTest
{
    /// <summary>
    /// Takes chunk coordinates, not world ones. GetChunk gives null for an unspawned chunk, so that
    /// chunk must exist.
    /// </summary>
    static Chunk ChunkAt(int x, int y, int z) => ChunkManager.GetChunk(x, y, z).GetComponent<Chunk>();

    // Records the sensor's events, as a block type that answers them would.
    class RecordingEvents : VoxelEvents
    {
        /// <summary>
        /// Static, so a fact must clear it before recording.
        /// </summary>
        public static string Calls = "";
        public override void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo) { Calls += "Enter "; }
        public override void OnBlockStay(GameObject stayingObject, VoxelInfo voxelInfo) { Calls += "Stay "; }
    }

    [Fact]
    public void Level1StartsOnFlatTerrainAndTreesGrowTheirShapes()
    {
        Load(1);
        // The ground is block 38 at height 7 with air above; (-12, -16, 30) is 38 too.
        Assert.Equal(38, At(5, 7, 5));
        Assert.Equal(0, At(5, 8, 5));
        Assert.Equal(38, At(-12, -16, 30));
        // A fixed seed makes the random parts of the four builders repeat, so the cells expected
        // below hold.
        Random.InitState(2);
        TreeGenOak.BuildTree(8, ChunkAt(0, 0, 0));
        TreeGenBirch.BuildTree(8, ChunkAt(1, 0, 0));
        TreeGenPine.BuildTree(8, ChunkAt(0, 0, 1));
        TreeGenSakura.BuildTree(8, ChunkAt(1, 0, 1));
        // Each tree is read at its own column. The oak at (10, 10) is block 3 from 7 to 11 with 9
        // above, the birch at (26, 10) is 4 from 7 to 12, the pine at (10, 26) ends 3 at 18 under
        // 9, and the sakura has 8 at (25, 16, 25).
        Assert.Equal(new ushort[] { 3, 3, 3, 3, 3, 9, 9 }, Enumerable.Range(7, 7).Select(y => At(10, y, 10)));
        Assert.Equal(new ushort[] { 4, 4, 4, 4, 4, 4 }, Enumerable.Range(7, 6).Select(y => At(26, y, 10)));
        Assert.Equal(9, At(26, 15, 10));
        Assert.Equal(new ushort[] { 3, 9, 9, 0 }, new[] { 18, 19, 20, 21 }.Select(y => At(10, y, 26)));
        Assert.Equal(8, At(25, 16, 25));
        Assert.Equal(9, At(9, 16, 11));
    }

    [Fact]
    public void ABranchChanceOfOneGrowsTheCornerBranchOutOfTheCrown()
    {
        Load(1);
        TreeGenOak.Random1Lev = 1;
        // Random1Lev is static, so finally puts 3 back for later facts. With 1, the fact expects
        // block 9 at both corners of height 13.
        try { TreeGenOak.BuildTree(8, ChunkAt(0, 0, 0)); }
        finally { TreeGenOak.Random1Lev = 3; }
        Assert.Equal(9, At(8, 13, 8));
        Assert.Equal(9, At(12, 13, 12));
    }

    [Fact]
    public void SetVoxelOutsideAChunkReachesTheNeighbourSpawningIt()
    {
        Load(1);
        Chunk chunk = ChunkAt(1, 1, 1);
        // Chunk (1, 1, 1) starts at world 16, so local (-1, 16, 3) lies in neighbouring chunks at
        // world (15, 32, 19).
        chunk.SetVoxel(-1, 16, 3, 5, true);
        Assert.Equal(5, At(15, 32, 19));
        // Local x 20 is x 4 of chunk (2, 1, 1). GetVoxel with the same out-of-range index reads it
        // back.
        chunk.SetVoxel(20, 0, 0, 6, true);
        Assert.Equal(6, ChunkAt(2, 1, 1).GetVoxel(new Index(4, 0, 0)));
        Assert.Equal(6, chunk.GetVoxel(new Index(20, 0, 0)));
    }

    [Fact]
    public void APhotonBlockChangeReachesTheWorldThroughTheClientsRpcs()
    {
        Load(1);
        // With multiplayer on, place, change and destroy each reach the world in turn.
        Engine.EnableMultiplayer = true;
        Voxel.PlaceBlock(Info(3, 8, 3), 5);
        Assert.Equal(5, At(3, 8, 3));
        Voxel.ChangeBlock(Info(3, 8, 3), 6);
        Assert.Equal(6, At(3, 8, 3));
        Voxel.DestroyBlock(Info(3, 7, 3));
        Assert.Equal(0, At(3, 7, 3));
        // Without the clients' receiver nothing changes: the change goes only through the RPC.
        Object.Destroy(PhotonClient.Instance);
        // Destroy takes effect at the end of the frame, so one frame runs before the next change.
        UnityHost.Frame(0.02f);
        Voxel.DestroyBlock(Info(3, 8, 3));
        Assert.Equal(6, At(3, 8, 3));
    }

    [Fact]
    public void TheVoxelRayStopsAtTheFirstBlockWithTheCellInFrontAsAdjacent()
    {
        Load(1);
        Voxel.PlaceBlock(Info(0, 8, 3), 5);
        // Casting along +x from (-3, 8, 3) with reach 4 hits block 5 at (0, 8, 3) and reports x =
        // -1, the cell entered from, as adjacent. Placing there puts 6 at (-1, 8, 3).
        VoxelInfo hit = Engine.VoxelRaycast(new Vector3(-3, 8, 3), new Vector3(1, 0, 0), 4);
        Assert.Equal((0, 8, 3, -1), (hit.index.x, hit.index.y, hit.index.z, hit.adjacentIndex.x));
        Voxel.PlaceBlock(new VoxelInfo(hit.adjacentIndex, hit.chunk), 6);
        Assert.Equal(6, At(-1, 8, 3));
        // Along -z from z 6, the hit at z 3 gives adjacent z 4. With reach 1.4 the block 3 away is
        // missed and the cast gives null.
        Assert.Equal(4, Engine.VoxelRaycast(new Vector3(0, 8, 6), new Vector3(0, 0, -1), 4).adjacentIndex.z);
        Assert.Null(Engine.VoxelRaycast(new Vector3(-3, 8, 3), new Vector3(1, 0, 0), 1.4f));
    }

    [Fact]
    public void TheHostingBlockServerSendsChangesBackToEveryClient()
    {
        Load(1);
        Engine.EnableMultiplayer = true;
        Engine.EnablePhotonNetwork = false;
        // With Photon off and this host the server, changes are applied here too. Block 2 under a
        // second block 2 becomes 1, as in the grass fact.
        Network.isServer = true;
        Voxel.PlaceBlock(Info(3, 8, 3), 2);
        Voxel.PlaceBlock(Info(3, 9, 3), 2);
        Assert.Equal(1, At(3, 8, 3));
        Voxel.ChangeBlock(Info(3, 9, 3), 6);
        Voxel.DestroyBlock(Info(3, 7, 3));
        Assert.Equal(new ushort[] { 0, 1, 6 }, new ushort[] { At(3, 7, 3), At(3, 8, 3), At(3, 9, 3) });
    }

    [Fact]
    public void ABlockServerClientSendsItsChangeAndAppliesWhatTheServerSends()
    {
        Load(1);
        Engine.EnableMultiplayer = true;
        Engine.EnablePhotonNetwork = false;
        Network.isServer = false;
        // As a client, the change is only sent as ServerChangeBlock and the cell keeps its 38. The
        // two server messages then set (3, 7, 3) to 6 and clear (3, 6, 3).
        Voxel.ChangeBlock(Info(3, 7, 3), 6);
        Assert.Contains("RPC sent: ServerChangeBlock", Log);
        Assert.Equal(38, At(3, 7, 3));
        Do("BlockServer ReceiveChangeBlock 2 3 7 3 0 0 0 6", "BlockServer ReceivePlaceBlock 2 3 6 3 0 0 0 0");
        Assert.Equal(6, At(3, 7, 3));
        Assert.Equal(0, At(3, 6, 3));
    }

    [Fact]
    public void ADoorOpensAndClosesOnALeftClick()
    {
        Load(1);
        Voxel.PlaceBlock(Info(3, 8, 3), 7);
        VoxelInfo door = Info(3, 8, 3);
        VoxelEvents events = Engine.GetVoxelGameObject(7).GetComponent<VoxelEvents>();
        // Button 1 leaves block 7 as it is. Button 0 turns it into 13, and 13's own events turn it
        // back, logging the open and the close.
        events.OnMouseDown(1, door);
        Assert.Equal(7, door.GetVoxel());
        events.OnMouseDown(0, door);
        Assert.Equal(13, door.GetVoxel());
        Engine.GetVoxelGameObject(13).GetComponent<VoxelEvents>().OnMouseDown(0, door);
        Assert.Equal(7, door.GetVoxel());
        Assert.Contains("Open Door", Log);
        Assert.Contains("Close door", Log);
    }

    [Fact]
    public void GrassUnderABlockOrCoveredByASolidBlockTurnsToDirt()
    {
        Load(1);
        // Block 2 stays 2 with air above and becomes 1 once another 2 is placed on it. Placed at
        // height 6, below the ground, it is 1 at once. Block 28 on top turns it to 1, while block
        // 13 does not.
        Voxel.PlaceBlock(Info(3, 8, 3), 2);
        Assert.Equal(2, At(3, 8, 3));
        Voxel.PlaceBlock(Info(3, 9, 3), 2);
        Assert.Equal(new ushort[] { 1, 2 }, new[] { At(3, 8, 3), At(3, 9, 3) });
        Voxel.PlaceBlock(Info(3, 6, 3), 2);
        Assert.Equal(1, At(3, 6, 3));
        Voxel.PlaceBlock(Info(4, 8, 3), 2);
        Voxel.PlaceBlock(Info(5, 8, 3), 2);
        Voxel.PlaceBlock(Info(4, 9, 3), 28);
        Voxel.PlaceBlock(Info(5, 9, 3), 13);
        Assert.Equal(new ushort[] { 1, 2 }, new[] { At(4, 8, 3), At(5, 8, 3) });
    }

    [Fact]
    public void TheSensorSendsEnterOnceThenStayWhileInAVoxel()
    {
        Load(1);
        // An inactive object carrying RecordingEvents is registered as block 50, so its events
        // answer for the two placed cells.
        GameObject block = new GameObject("Block50");
        block.SetActive(false);
        block.AddComponent<RecordingEvents>();
        Engine.Instance.Blocks[50] = block;
        RecordingEvents.Calls = "";
        Voxel.PlaceBlock(Info(5, 8, 4), 50);
        Voxel.PlaceBlock(Info(6, 8, 4), 50);
        Transform sensor = GameObject.Find("Sensor").transform;
        // One frame per move. Moving within (5, 8, 4) gives Stay after the first Enter, and the
        // step to (6, 8, 4) gives a fresh Enter.
        sensor.position = new Vector3(5, 8, 4);
        UnityHost.Frame(0.02f);
        sensor.position = new Vector3(5.3f, 8.2f, 3.9f);
        UnityHost.Frame(0.02f);
        sensor.position = new Vector3(6, 8, 4);
        UnityHost.Frame(0.02f);
        Assert.Equal("Enter Stay Enter ", RecordingEvents.Calls);
    }

    [Fact]
    public void AClientsChunkIsAskedOfTheMasterAndFilledIdenticallyFromItsAnswer()
    {
        Load(1);
        PhotonNetwork.isMasterClient = false;
        // On a non-master client, a chunk spawned with multiplayer off is filled at once. With
        // multiplayer on, it asks the master through SendVoxelData and stays not done.
        Assert.True(ChunkManager.SpawnChunk(6, 0, 6).GetComponent<Chunk>().VoxelsDone);
        Engine.EnableMultiplayer = true;
        Chunk client = ChunkManager.SpawnChunk(5, 0, 5).GetComponent<Chunk>();
        Assert.Contains("RPC sent: SendVoxelData to MasterClient (Player 1, 5, 0, 5)", Log);
        Assert.False(client.VoxelsDone);
        Chunk master = ChunkAt(0, 0, 0);
        master.SetVoxel(1, 9, 1, 7, true);
        // The compressed string travels as UTF-16 bytes. The answer copies chunk (0, 0, 0)
        // exactly, including the voxel just set, and counts one received chunk.
        PhotonClient.Instance.ReceiveVoxelData(5, 0, 5, Encoding.Unicode.GetBytes(ChunkDataFiles.CompressData(master)));
        Assert.Equal(master.VoxelData, client.VoxelData);
        Assert.True(client.VoxelsDone);
        Assert.Equal(1, ChunkManager.DataReceivedCount);
    }

    [Fact]
    public void TheMasterAnswersWithTheChunkAndAnUnspawnedChunkIsSkipped()
    {
        Load(1);
        // Asked by player 2 for chunk (0, 0, 0), the master replies with ReceiveVoxelData to that
        // player.
        Do("Network SendVoxelData 2 0 0 0");
        Assert.Contains("RPC sent: ReceiveVoxelData to Player 2 (0, 0, 0, System.Byte[])", Log);
        byte[] data = Encoding.Unicode.GetBytes(ChunkDataFiles.CompressData(ChunkAt(0, 0, 0)));
        // Data for the unspawned chunk (0, 9, 0) is logged as not spawned by both receivers.
        // Neither counts it, and it does not spawn the chunk.
        Engine.BlokyNetwork.GetComponent<BlokyClient>().ReceiveVoxelData(0, 9, 0, data);
        PhotonClient.Instance.ReceiveVoxelData(0, 9, 0, data);
        Assert.Contains("Chunk not spawn", Log);
        Assert.Equal(0, ChunkManager.DataReceivedCount);
        Assert.Null(ChunkManager.GetChunk(0, 9, 0));
    }

    [Fact]
    public void CompressedDataRestoresAChunkExactly()
    {
        Load(1);
        Chunk from = ChunkAt(0, 0, 0), to = ChunkAt(1, 0, 0);
        // A seeded random replaces about one voxel in three with any 16-bit value, so the round
        // trip must keep arbitrary values.
        var random = new System.Random(4);
        for (int i = 0; i < from.VoxelData.Length; i++)
            from.VoxelData[i] = (ushort)(random.Next(3) == 0 ? random.Next(65536) : from.VoxelData[i]);
        ChunkDataFiles.DecompressData(to, ChunkDataFiles.CompressData(from));
        Assert.Equal(from.VoxelData, to.VoxelData);
    }

    [Fact]
    public void SavingAMapWritesEveryChunkAndWipingBringsTheGeneratedWorldBack()
    {
        Load(1);
        string dir = Application.persistentDataPath;
        Voxel.PlaceBlock(Info(3, 8, 3), 5);
        Shop shop = GameObject.Find("Shop").GetComponent<Shop>();
        // Saving as "City" writes no folder, while "Mine" writes 27 chunk files. Its 0,0,0 file
        // holds the block 5 placed at (3, 8, 3).
        shop.Filename.text = "City";
        shop.SaveMapToFile();
        Assert.False(Directory.Exists(dir + "/Maps/City"));
        shop.Filename.text = "Mine";
        shop.SaveMapToFile();
        Assert.Equal(27, Directory.GetFiles(dir + "/Maps/Mine").Length);
        ChunkDataFiles.DecompressData(ChunkAt(1, 1, 1), File.ReadAllText(dir + "/Maps/Mine/0,0,0"));
        Assert.Equal(5, ChunkAt(1, 1, 1).GetVoxel(new Index(3, 8, 3)));
        GameObject board = new GameObject("Board");
        board.SetActive(false);
        // An inactive object cannot start coroutines, so the engine runs WipeWorldOnServer. After
        // 0.6 seconds the placed block is gone and (19, 24, 19) reads 0.
        Engine.Instance.StartCoroutine(board.AddComponent<LeedBoard>().WipeWorldOnServer());
        UnityHost.Run(0.6f);
        Assert.Equal(0, At(3, 8, 3));
        Assert.Equal(0, At(19, 24, 19));
    }
}
