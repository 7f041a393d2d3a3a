using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// On the block-server object of a peer that hosts: a client's block change goes on to every
// client with its sender.
public class BlokyServer : MonoBehaviour
{
    [RPC]
    public void ServerPlaceBlock(NetworkPlayer sender, int x, int y, int z, int chunkx, int chunky, int chunkz, int data)
    {
        GetComponent<NetworkView>().RPC("ReceivePlaceBlock", RPCMode.All, sender, x, y, z, chunkx, chunky, chunkz, data);
    }
    [RPC]
    public void ServerChangeBlock(NetworkPlayer sender, int x, int y, int z, int chunkx, int chunky, int chunkz, int data)
    {
        GetComponent<NetworkView>().RPC("ReceiveChangeBlock", RPCMode.All, sender, x, y, z, chunkx, chunky, chunkz, data);
    }
}
