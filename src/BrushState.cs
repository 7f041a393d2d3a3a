using System;
// Enum that represents the brush state
public enum BrushState
{
    /// <summary>
    /// Values run 0 upward in declaration order, so inserting a member shifts later ones.
    /// </summary>
    None,
    Small,
    Medium,
    Normal,
    Big,
    HorizontalLine,
    VerticalLine,
    Cross,
    Single
};
