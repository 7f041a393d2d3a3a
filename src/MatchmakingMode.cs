public enum MatchmakingMode : byte
{
    /// <summary>
    /// Fills up rooms to get players together as fast as possible. Default.
    /// </summary>
    FillRoom = 0,

    /// <summary>
    /// Distributes players across available rooms sequentially.
    /// </summary>
    SerialMatching = 1,

    /// <summary>
    /// Joins a random room.
    /// </summary>
    RandomMatching = 2
}
