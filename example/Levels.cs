// The level builders: what each level's scene and prefabs would hold, built in code (no art).
// Each part of the game adds its objects in its own file through the partial methods below.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void BuildLevel0()
    {
        Session0();
        Lobby0();
        BlockServer();
    }

    static void BuildLevel1()
    {
        Ui1();
        World1();
        Player1();
        Shop1();
        Match1();
        BlockServer();
    }

    static partial void Session0();
    static partial void Lobby0();
    static partial void Ui1();
    static partial void World1();
    static partial void Player1();
    static partial void Shop1();
    static partial void Match1();
    static partial void BlockServer();

    /// <summary>A blank object with a name, optionally under a parent and with a tag.</summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    /// <summary>A blank object holding a Text, for labels the scripts write.</summary>
    public static Text MakeText(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }
}
