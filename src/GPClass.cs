/*
 * Static holder for a single string constant whose name refers to a kills achievement.
 */
using UnityEngine;

public static class GPClass  {
	public const string achievement_get_100_kills = "CgkI46bMsMwNEAIQAA";
}
