/// <summary>
/// Kinds of authentication a client can use.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,

    Steam = 1,

    Facebook = 2,

    /// <summary>
    /// None sits at the top of the byte range (255), apart from the real kinds.
    /// </summary>
    None = 255
}
