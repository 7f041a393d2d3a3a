using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene with the engine's clock at 0.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        UnityHost.Reset();
        PhotonNetwork.isMasterClient = true;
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

    /// <summary>What the game has printed so far.</summary>
    protected string Log => log.ToString();

    public void Dispose()
    {
        Console.SetOut(console);
        UnityHost.Reset();
    }
}
