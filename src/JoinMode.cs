#region using directives



#endregion

/// <summary>
/// Modes a client can use when joining a room.
/// </summary>
public enum JoinMode : byte
{
    /// <summary>
    /// Default mode.
    /// </summary>
    Default = 0,

    /// <summary>
    /// If still not existing, the room will be created.
    /// </summary>
    CreateIfNotExists = 1,

    /// <summary>
    /// Joins the room, or re-joins it if the player was there already.
    /// </summary>
    JoinOrRejoin = 2,

    /// <summary>
    /// Only re-joins a room the player was in already.
    /// </summary>
    RejoinOnly = 3,
}
