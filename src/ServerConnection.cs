/*
 * The kinds of server a client can be on: master, game or name server.
 */
using UnityEngine;

public enum ServerConnection{
	MasterServer,
	GameServer,
	NameServer

}
