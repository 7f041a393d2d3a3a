/*
 * A server choice: None, or one of two named servers.
 */
using UnityEngine;

public enum ChoosedServer{
	None,
	EU1,
	EU2
}
