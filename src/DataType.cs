/*
 * Kinds of player statistics: level, kills, headshots, deaths, rounds and experience.
 */
using UnityEngine;

public enum DataType
{
	PlayerLevel,
	KillsTotal,
	HeadShots,
	DeathTotal,
	TotalRounds,
	Experience

}
