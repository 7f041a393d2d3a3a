/// <summary>
/// Flags are bits, so test them with a bitwise AND; GameAndActor equals 0x03.
/// </summary>
[System.Flags]
public enum PropertyTypeFlag : byte {
    /// <summary>No flag.</summary>
    None = 0x00,
    /// <summary>Flag for properties that apply to Game/Room.</summary>
    Game = 0x01,
    /// <summary>Flag for properties that apply to Player/Actor.</summary>
    Actor = 0x02,
    /// <summary>Flag for properties that apply to Game/Room and Player/Actor.</summary>
    GameAndActor = Game | Actor
}
