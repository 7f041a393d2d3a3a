/// <summary>
/// Internal kinds of room entry: create, join, join a random room, or join or create.
/// </summary>
internal enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
}
