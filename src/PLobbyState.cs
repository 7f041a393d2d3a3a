/*
 * Lobby screen states, covering panels, room creation and connection, login, region choice and
 * progress.
 */
using UnityEngine;

public enum PLobbyState{
	StartGamePanel,
	ServersOrStorePanel,
	LobbyPanel,
	CreateRoom,
	ConnectingRoom,
	FirstLogin,
	LogIn,
	ChooseRegion,
	ShowGameProgress
}
