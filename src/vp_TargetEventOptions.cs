using UnityEngine;

public enum vp_TargetEventOptions {
	/// <summary>
	/// Each value is a distinct bit, so options can be combined: RequireReceiver | IncludeInactive
	/// = 6.
	/// </summary>
	DontRequireReceiver = 1, // this receiver is allowed to be null, even if targeted by an event
	RequireReceiver = 2, // this receiver is required to exist
	IncludeInactive = 4 // this receiver may be found even we're looking in inactive gameobjects
}
