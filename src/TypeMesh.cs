using System;
// Enum that represents the mesh that built from the brush
public enum TypeMesh
{
    /// <summary>
    /// Cube is explicitly 0; Plant and Custom follow as 1 and 2.
    /// </summary>
    Cube = 0,
    Plant,
    Custom
}
