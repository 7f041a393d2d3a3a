public enum PhotonLogLevel
{
	/// <summary>No debug output.</summary>
	ErrorsOnly,
	/// <summary>Some output.</summary>
	Informational,
	/// <summary>All output.</summary>
	Full
}
