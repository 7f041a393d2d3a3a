/*
 * Connects this client to a cloud server over Unity's legacy networking: it sends one request for
 * all map names and handles server RPCs that write map files under the persistent data folder and
 * report password-change, authorization and inventory results. Results are passed to the
 * singletons PLobby, MapBrowser and LogIn. A successful authorization moves PLobby to its next
 * stage, and a cloud inventory load moves it to the main menu. Instance is only set in Start, so
 * it is null before then.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CloudClient : MonoBehaviour {
    public static CloudClient Instance { get; private set; }

    void Start() {
        Instance = this;
    }

    void OnDisconnectedFromServer() {
        Destroy(gameObject);
    }
    public void OnConnectedToServer() {
        Debug.Log("Connected to Cloud Server.");
    }
    public void GetNameAllMaps() {
        // Sends the local player along so the server knows which client to answer.
        GetComponent<NetworkView>().RPC("GetNameOfAllMaps", RPCMode.Server, Network.player);
    }

    [RPC]
    public void WriteMap(string NameMap, string MyFile, byte[] MapData) {
        string mapsRoot = Application.persistentDataPath + "/Maps";
        string mapFolder = mapsRoot + "/" + NameMap;
        string mapFilePath = mapFolder + "/" + MyFile;
        // Both checks are needed: the first stops a NameMap such as "../x" from leaving Maps, and
        // the second stops MyFile from leaving the map folder.
        if (!IsInsideFolder(mapsRoot, mapFolder) || !IsInsideFolder(mapFolder, mapFilePath)) {
            Debug.LogWarning("Rejected map file path: " + NameMap + "/" + MyFile);
            return;
        }

        if (MapBrowser.Instance) {
            MapBrowser.Instance.CreateMap(NameMap);
        }

        if (!Directory.Exists(mapFolder)) {
            Directory.CreateDirectory(mapFolder);
        }
        File.WriteAllBytes(mapFilePath, MapData);
    }

    private static bool IsInsideFolder(string baseFolder, string path) {
        // Appending the separator keeps a sibling folder such as "Maps2" from passing the prefix
        // test for "Maps".
        string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
    }

    [RPC]
    public void ChangePasswordSucess() {
        if (PLobby.Instance) {
            PLobby.Instance.ConnectionCloudStatus = "Sucess";
        }
    }
    [RPC]
    public void ChangePasswordFail(string Reason) {
        if (PLobby.Instance) {
            PLobby.Instance.ConnectionCloudStatus = Reason;
        }
    }

    [RPC]
    public void AutorizationRegisterSucess() {
        Debug.Log("Autorization Sucess");

        if (PLobby.Instance) {
            PLobby.Instance.ConnectionCloudStatus = "Sucess";
            // Ends the lobby's authorization wait before the next stage starts.
            PLobby.Instance.StopCoroutine("CheckAutorization");
            PLobby.Instance.Stage2GetFromCloudInfo();
        }
    }
    [RPC]
    public void AutorizationFaled(string Reason) {
        if (PLobby.Instance) {
            // Only this exact server text is reworded; any other reason is shown unchanged.
            if (Reason == "Username already used") {
                Reason = "Name already in use";
            }
            PLobby.Instance.ConnectionCloudStatus = Reason;
            PLobby.Instance.StopCoroutine("CheckAutorization");
        }
    }
    [RPC]
    public void GetInventoryFromServer(byte[] NumItem, byte[] QuantityOfItems, float Life, float Hungry, float PlayerPosX, float PlayerPosY, float PlayerPosZ, int GoldCoins1, string ID1) {

        GameObject TempLobby = GameObject.FindGameObjectWithTag("Lobby");
        // Each byte array is turned into a list by Inventory.GetList and stored before
        // UpdatePlayerPrefs runs, so that call sees the new values.
        TempLobby.GetComponent<LobbyInventory>().TempNumItem = Inventory.GetList(NumItem);
        TempLobby.GetComponent<LobbyInventory>().TempQuantityOfItems = Inventory.GetList(QuantityOfItems);
        TempLobby.GetComponent<LobbyInventory>().UpdatePlayerPrefs();
    }
    [RPC]
    public void LoadInventoryFromCloud(byte[] AllItems) { 
        Debug.Log("Loading from cloud complete");
        // Prefs are loaded before the main menu opens.
        LogIn.Instance.LoadAllPlayerPrefs(AllItems);
        PLobby.Instance.Stage3OpenMainMenu();
    }


}
