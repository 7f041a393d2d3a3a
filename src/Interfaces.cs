using UnityEngine;

public interface IPunObservable
{
    /// <summary>
    /// Called with the same stream for both writing and reading; the order of values must match.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}


/// <summary>
/// Optional interface for a pool. Useful when objects have to be setup with values per instance.
/// </summary>
public interface IPunPrefabPool
{
    /// <summary>
    /// Replaces plain instantiation, so setup per instance can happen here.
    /// </summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    void Destroy(GameObject gameObject);
}
/// <summary>
/// Defines available lobby types.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>
    /// Values are explicit and sent as bytes; keep them unchanged.
    /// </summary>
    Default = 0,

    SqlLobby = 2,

    AsyncRandomLobby = 3,
}
