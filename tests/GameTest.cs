using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene with the engine's clock at 0, as the master of a TDM match on the Contra side.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        UnityHost.Reset();
        PhotonNetwork.isMasterClient = true;
        GameInfo.GameMode = "TDM";
        GameInfo.PlayerID = "Contra";
        GameInfo.Zombie = GameInfo.WasMaster = false;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Console.SetOut(log);
    }

    /// <summary>Loads a level as the start builds it and runs its first frame.</summary>
    protected static void Load(int level)
    {
        Program.Register();
        Application.LoadLevel(level);
        UnityHost.Frame(0.02f);
    }

    /// <summary>Input lines as the start takes them, then one frame.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Act(line.Split(' '));
        UnityHost.Frame(0.02f);
    }

    protected static VoxelInfo Info(float x, float y, float z) => Engine.PositionToVoxelInfo(new Vector3(x, y, z));
    protected static ushort At(float x, float y, float z) => Info(x, y, z).GetVoxel();

    /// <summary>What the game has printed so far.</summary>
    protected string Log => log.ToString();

    public void Dispose()
    {
        Console.SetOut(console);
        UnityHost.Reset();
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }
}
