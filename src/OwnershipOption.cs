/// <summary>
/// Ownership options Fixed, Takeover and Request; Fixed, as the first member, is the default value
/// 0.
/// </summary>
public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request
}
