/*
 * Places the local player at a spawn point and mirrors other players as avatars driven by network
 * calls. SelectOnlyNeedSpawns must run before SpawnPlayer, which picks one of the filtered points
 * for the player's team and announces the spawn to the server. Remote avatars live in
 * RemotePlayers keyed by network id. Every per-player call looks the avatar up through Find and
 * does nothing for an unknown or destroyed one, except a move, which creates it. Projectiles
 * thrown by others are spawned locally with a timed lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnDirector : MonoBehaviour
{

    public static SpawnDirector Instance { get; private set; }
    public bool DontRespawnPlayer;
    public bool KillerHeadshoot;
    public string DeathNameKiller;
    public int DeathDamageToPlayer;
    public string DeathType;
    public int DeathXPLevKiller;
    // Spawn points are the children of this object, named "<map> <mode> <team>".
    public List<Transform> NeedSpawns = new List<Transform>();
    public GameObject RemotePlayerPrefab;
    public GameObject GobPrefab;
    public GameObject RocketPrefab;
    public float ProjectileLife = 3f;
    // Remote players by network id.
    public Dictionary<string, AvatarAnim> RemotePlayers = new Dictionary<string, AvatarAnim>();

    public void SelectOnlyNeedSpawns()
    {
        NeedSpawns.Clear();
        foreach (Transform point in transform)
        {
            string[] words = point.name.Split(' ');
            // Only the first two words are compared, and the team word is left for SpawnPlayer: a
            // child named "A B C" is kept when GameMap is "A" and GameMode is "B", whatever C is.
            if (words[0] == GameInfo.GameMap && words[1] == GameInfo.GameMode) NeedSpawns.Add(point);
        }
    }
    public void SpawnPlayer()
    {
        // DM has no teams: any of its points will do.
        List<Transform> points = NeedSpawns.FindAll(p => GameInfo.GameMode == "DM" || p.name.EndsWith(" " + GameInfo.PlayerID));
        // Random.Range with int bounds excludes the maximum, so with three matching points the
        // index is 0, 1 or 2, each equally likely.
        Transform point = points[Random.Range(0, points.Count)];
        GameObject player = PlayerControl.Instance.gameObject;
        player.transform.position = point.position;
        player.transform.rotation = point.rotation;
        PlayerControl.Instance.Life = 100;
        // The player's UI is attached only on the first spawn, because InitUI stays true
        // afterwards; respawns skip it, and so does a scene without UIInit.
        if (UIInit.Instance && !UIInit.Instance.InitUI)
        {
            UIInit.Instance.InitUI = true;
            UIInit.Instance.AddUISimply(player.GetComponent<vp_FPPlayerEventHandler>());
        }
        Debug.Log("Spawn " + GameInfo.PlayerName + " (" + GameInfo.PlayerID + ") at " + point.name);
        // The server gets the spawn pose and the current animation, falling back to "EmptyHand"
        // when no PlayerAnimation instance exists.
        PhotonServer.Instance.CreatePlayer(GameInfo.PlayerName, GameInfo.PlayerID,
            PlayerAnimation.Instance ? PlayerAnimation.Instance.Animation : "EmptyHand", GameInfo.PlayerLevel,
            point.position, point.rotation, GameInfo.Zombie, false, 0);
    }
    public void InstantiateRemotePlayerPrefab(string netId, string playerName, string playerId, string playerAnim, int level, Vector3 position, Quaternion rotation, bool zombie, bool zombiePapa, PlayerSkin skin)
    {
        // Any avatar already held for this id is destroyed first, so a repeated create replaces it
        // instead of leaving a second copy.
        DeleteRemotePlayerPrefab(netId);
        GameObject go = Instantiate(RemotePlayerPrefab, position, rotation);
        go.name = playerName;
        go.tag = "Enemy";
        AvatarAnim avatar = go.GetComponent<AvatarAnim>();
        avatar.PlayerID = netId;
        avatar.ID = playerId;
        // Only an id other than "Terror" changes the look: the mesh gets the Counter material and
        // the name turns blue. "Terror" keeps the prefab's own material.
        if (playerId != "Terror")
        {
            avatar.PlayerMesh.material = avatar.Counter;
            avatar.NamePlayerText.color = Color.blue;
        }
        avatar.NamePlayerText.text = playerName;
        avatar.PositionPlayer = position;
        avatar.RotationPlayer = rotation;
        avatar.PlayAnim(playerAnim);
        RemotePlayers[netId] = avatar;
        Debug.Log("Create remote player " + netId + " " + playerName + " (" + playerId + ") at " + position);
    }
    public void MoveRemotePlayerPrefab(string netId, string playerName, string playerId, string playerAnim, int level, Vector3 position, bool zombie, bool zombiePapa, PlayerSkin skin)
    {
        AvatarAnim avatar = Find(netId);
        if (!avatar)
        {
            // A player that was there before us shows up with its first move.
            InstantiateRemotePlayerPrefab(netId, playerName, playerId, playerAnim, level, position, Quaternion.identity, zombie, zombiePapa, skin);
            return;
        }
        avatar.PositionPlayer = position;
        avatar.Walk(Vector3.zero);
        // The animation restarts only when it differs from the current one, so a stream of moves
        // with the same animation does not replay it each time.
        if (avatar.PlayerAnimation != playerAnim) avatar.PlayAnim(playerAnim);
    }
    public void RotateRemotePlayerPrefab(string netId, string playerName, string playerId, string playerAnim, Quaternion rotation)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.RotationPlayer = rotation;
    }
    public void RotateCameraPlayer(string netId, string playerName, string playerId, string playerAnim, float rotationAngle)
    {
        AvatarAnim avatar = Find(netId);
        // The angle becomes the head's local rotation about its X axis; for example, 30 turns the
        // head 30 degrees about that axis.
        if (avatar) avatar.Head.localRotation = Quaternion.Euler(rotationAngle, 0, 0);
    }
    public void DeleteRemotePlayerPrefab(string netId)
    {
        AvatarAnim avatar = Find(netId);
        if (!avatar) return;
        // The entry leaves the dictionary before the object is destroyed, so Find stops returning
        // it at once.
        RemotePlayers.Remove(netId);
        Destroy(avatar.gameObject);
        Debug.Log("Delete remote player " + netId);
    }
    public void AnimateRemotePlayerPrefab(string netId, string animation)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.PlayAnim(animation);
    }
    public void HideRemotePlayer(string netId)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.gameObject.SetActive(false);
    }
    public void ShowRemotePlayer(string netId)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.gameObject.SetActive(true);
    }
    public void ThrowGrenade(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.ThrowGrenade(position, rotation, impulse);
    }
    public void Gob(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
    {
        Launch(GobPrefab, position, rotation, impulse);
    }
    public void LaunchRocket(string netId, Vector3 position, Quaternion rotation, Vector3 impulse)
    {
        Launch(RocketPrefab, position, rotation, impulse);
    }
    public void GetDamageAvatar(string netId, float damage, string weapoon)
    {
        AvatarAnim avatar = Find(netId);
        if (avatar) avatar.GetComponent<AudioSource>().Play();
    }
    public void GoDeadPlayerPrefab(string killedPlayer, float damage)
    {
        // Matches by GameObject name, which is the player name set on creation, not by network id;
        // every avatar with that name plays its death.
        foreach (AvatarAnim avatar in RemotePlayers.Values)
            if (avatar && avatar.name == killedPlayer) avatar.Death();
    }

    // A projectile of another player: it flies off with the thrower's impulse and is gone after a while.
    public GameObject Launch(GameObject prefab, Vector3 position, Quaternion rotation, Vector3 impulse)
    {
        GameObject projectile = Instantiate(prefab, position, rotation);
        projectile.GetComponent<Rigidbody>().AddForce(impulse);
        // Removal is scheduled after ProjectileLife seconds, 3 by default, whatever the projectile
        // does meanwhile.
        Destroy(projectile, ProjectileLife);
        Debug.Log("Launch " + prefab.name + " at " + position);
        return projectile;
    }

    AvatarAnim Find(string netId)
    {
        AvatarAnim avatar;
        // The second test uses Unity's object truthiness, so an avatar destroyed elsewhere reads
        // as null even though its entry stays in the dictionary.
        return RemotePlayers.TryGetValue(netId, out avatar) && avatar ? avatar : null;
    }

    void Awake()
    {
        Instance = this;
    }
}
