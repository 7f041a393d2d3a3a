/// <summary>
/// Stages of a connection's life, plus a state for initializing the application.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
