/*
 * Shop items, mostly weapons; None is the last member, so it is not the default value 0.
 */
using UnityEngine;

public enum ShopItem{
	Ak47,
	AKSU,
	AK47Mod,
	M14,
	M14Mod,
	MP5,
	MP5Mod,
	Sniper,
	SWD,
	Shotgun,
	ShotgunBloky,
	Beretta,
	Glok,
	DesertEagle,
	Knife,
	Karambit,
	Hatchet,
	Grenade,
	UZI,
	UZIMod,
	Katana,
	Bazooka,
	None
}
