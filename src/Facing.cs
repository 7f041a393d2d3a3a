/// <summary>
/// The same six directions as Direction, but a separate type, so converting between them needs a
/// cast.
/// </summary>
public enum Facing
{
    up, down, right, left, forward, back
}
