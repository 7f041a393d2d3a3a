// Stand-in for Photon PUN (classic): one room with the local player (ID 1), the master client unless
// the host says otherwise. RPCs for the local player run at once; RPCs for anyone else (and those to All) are printed as sent.
using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

/// <summary>
/// PhotonMessageInfo is empty here, while PUN's carries the sender and the send time.
/// </summary>
public struct PhotonMessageInfo { }

public class PhotonStream { }

public enum PhotonTargets { All, MasterClient }

public class PhotonPlayer
{
    public int ID { get; }

    public PhotonPlayer(int id) { ID = id; }

    public override string ToString() => "Player " + ID;
    public override bool Equals(object obj) => obj is PhotonPlayer p && p.ID == ID;
    public override int GetHashCode() => ID;
    public static bool operator ==(PhotonPlayer a, PhotonPlayer b) => a is null ? b is null : a.Equals(b);
    public static bool operator !=(PhotonPlayer a, PhotonPlayer b) => !(a == b);
}

public static class PhotonNetwork
{
    public static PhotonPlayer player { get; } = new PhotonPlayer(1);
    public static bool isMasterClient { get; set; } = true;
    /// <summary>The last room/connection request, e.g. "JoinRoom Lobby1" or "Disconnect".</summary>
    public static string LastRequest { get; private set; }

    public static bool JoinRoom(string roomName) => Request("JoinRoom " + roomName);
    public static bool JoinRandomRoom() => Request("JoinRandomRoom");
    public static bool CreateRoom(string roomName) => Request("CreateRoom " + roomName);
    public static void Disconnect() => Request("Disconnect");

    static bool Request(string request)
    {
        LastRequest = request;
        Debug.Log("Photon: " + request);
        // Every request only records itself and returns true here, while PUN sends it to the
        // server and returns false when it cannot.
        return true;
    }
}

public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool local = target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient;
        Dispatch(methodName, target, local, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        Dispatch(methodName, targetPlayer, targetPlayer == PhotonNetwork.player, parameters);
    }

    void Dispatch(string name, object target, bool local, object[] args)
    {
        if (target is PhotonTargets.All)
            UnityHost.PrintSent(name, "Others", args);
        if (!local)
        {
            UnityHost.PrintSent(name, target, args);
            return;
        }
        foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
            foreach (MethodInfo m in UnityHost.Fitting(script.GetType(), name, args))
                if (Attribute.IsDefined(m, typeof(PunRPC))) UnityHost.Run(m, script, args);
    }
}
