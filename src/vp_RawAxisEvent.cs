/*
 * A delegate that returns a float axis value looked up by a string id.
 */
using UnityEngine;

public delegate float vp_RawAxisEventHandler(string id);
