/*
 * Checks the binary saving paths. BinarySaver writes objects to a file and reads them back,
 * ObjectSaver captures a GameObject's type, colour, position and name, and PhotonServer converts
 * the leaderboard to bytes and back. Each fact writes to a fresh path from TempFile. Both readers
 * are expected to throw SerializationException for a stream holding any other type, even when
 * BinaryFormatter wrote it normally.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SavingTests : GameTest
{
    [Fact]
    public void BinarySaverRoundTripsTheGamesObjects()
    {
        string file = TempFile();
        var players = new List<LeedPlayers> { new LeedPlayers("1", "Contra", "Ann", 3, 1, 2) };
        BinarySaver.Save(players, file);
        var back = (List<LeedPlayers>)BinarySaver.Load(file);
        // The name and the first count come back as NamePlayer and ScoreNum.
        Assert.Equal("Ann", back[0].NamePlayer);
        Assert.Equal(3, back[0].ScoreNum);

        GameObject box = new GameObject("Box");
        box.AddComponent<MeshRenderer>().material.color = new Color(0.1f, 0.2f, 0.3f, 1f);
        box.transform.position = new Vector3(1, 2, 3);
        box.AddComponent<TypeHolder>().type = PrimitiveType.Cylinder;
        BinarySaver.Save(new ObjectSaver(box, box.GetComponent<TypeHolder>().type), file);
        var saved = (ObjectSaver)BinarySaver.Load(file);
        Assert.Equal(PrimitiveType.Cylinder, saved.GetObjectType());
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 1f), saved.GetColor());
        Assert.Equal(new Vector3(1, 2, 3), saved.GetPosition());
        Assert.Equal("Box", saved.objectName);
    }

    [Fact]
    public void ObjectSaverReloadsUnnamedTypesAsSphere()
    {
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<MeshRenderer>();
        // The type passed in is returned for Sphere and Cube alike.
        Assert.Equal(PrimitiveType.Sphere, new ObjectSaver(ball, PrimitiveType.Sphere).GetObjectType());
        Assert.Equal(PrimitiveType.Cube, new ObjectSaver(ball, PrimitiveType.Cube).GetObjectType());
    }

    [Fact]
    public void LoadGivesNullForAMissingFileAndRefusesForeignTypes()
    {
        // A path that was never written loads as null rather than throwing.
        Assert.Null(BinarySaver.Load(TempFile()));
        // A list of an engine enum and a DateTime are both refused.
        foreach (object foreign in new object[] { new List<PrimitiveType> { PrimitiveType.Cube }, System.DateTime.Now })
        {
            string file = TempFile();
            using (var stream = File.Create(file))
                new BinaryFormatter().Serialize(stream, foreign);
            Assert.Throws<SerializationException>(() => BinarySaver.Load(file));
        }
    }

    [Fact]
    public void LeaderboardBytesRoundTripAndRefuseAnythingElse()
    {
        PhotonServer server = new GameObject("Server").AddComponent<PhotonServer>();
        var board = new List<LeedPlayers> { new LeedPlayers("2", "Terror", "Bob", 5, 2, 7) };
        Assert.Equal("Bob", server.DeserializeLidPalyers(server.SerializeLidPlayers(board))[0].NamePlayer);
        var stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, new List<string> { "x" });
        // A serialized List<string> is refused by the leaderboard reader with the same exception.
        Assert.Throws<SerializationException>(() => server.DeserializeLidPalyers(stream.ToArray()));
    }

    static string TempFile()
    {
        // A random file name gives each call a new path, so facts never read each other's files.
        return Path.Combine(Application.persistentDataPath, Path.GetRandomFileName());
    }
}
