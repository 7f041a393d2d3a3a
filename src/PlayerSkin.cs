/*
 * Selectable player skins: eight values, with Soldier as the default value 0.
 */
using UnityEngine;

public enum PlayerSkin{
	Soldier,
	Ranger,
	Sniper,
	Specnaz,
	Pool,
	SoldierGirl,
	Mortal,
	Anime
}
