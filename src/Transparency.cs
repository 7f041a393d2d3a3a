// Enum that represents the brush's transparency
public enum Transparency
{
    /// <summary>
    /// solid is 0 and is the default for a field of this type.
    /// </summary>
    solid,
    semiTransparent,
    transparent
};
