#region using directives


#endregion

/// <summary>
/// Defines the target to receive an event.
/// </summary>
public enum ReceiverGroup : byte
{
    /// <summary>Default value: event goes to all other clients.</summary>
    Others = 0,
    /// <summary>All clients, including local (which is: all).</summary>
    All = 1,
    /// <summary>Event goes only to the current Master Client.</summary>
    MasterClient = 2,
}
