/*
 * Lobby UI panels that can be shown, including the numbered sub-panels.
 */
using UnityEngine;

public enum LobbyState{
	StartGamePanel,
	ServersOrStorePanel,
	LobbyPanel,
	Lobby2Panel,
	Lobby3Panel,
	Lobby3_1Panel,
	Lobby3_2Panel,
	Lobby3_3Panel,
	Lobby3_5Panel
}
