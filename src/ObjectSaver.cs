/*
 * Captures a primitive GameObject's type, renderer color, world position and name as serializable
 * fields, and rebuilds the Unity values on request. The nested wrappers copy Color and Vector3
 * into plain floats for storage.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSaver
{

    [System.Serializable]
    public class ColorSL
    {
        float R;
        float G;
        float B;
        float A;
        public ColorSL(Color color)
        {
            R = color.r;
            G = color.g;
            B = color.b;
            A = color.a;
        }
        public Color GetColor() { return new Color(R, G, B, A); }
    }

    [System.Serializable]
    public class VectorSL
    {
        float X;
        float Y;
        float Z;
        public VectorSL(Vector3 pos)
        {
            X = pos.x;
            Y = pos.y;
            Z = pos.z;
        }
        public Vector3 GetPosition() { return new Vector3(X, Y, Z); }
    }

    string objectType;
    ColorSL color;
    VectorSL position;
    public string objectName;

    public ObjectSaver(GameObject obj, PrimitiveType objectType)
    {
        // Only Capsule, Cube and Cylinder are recorded. Any other type leaves objectType null, and
        // GetObjectType then returns Sphere, so a saved Plane reloads as a Sphere.
        switch (objectType)
        {
            case PrimitiveType.Capsule: this.objectType = "Capsule"; break;
            case PrimitiveType.Cube: this.objectType = "Cube"; break;
            case PrimitiveType.Cylinder: this.objectType = "Cylinder"; break;
        }

        // The object must have a Renderer; otherwise GetComponent returns null and this line
        // throws.
        color = new ColorSL(obj.GetComponent<Renderer>().material.color);
        position = new VectorSL(obj.transform.position);
        objectName = obj.name;
    }
    public PrimitiveType GetObjectType()
    {
        switch (objectType)
        {
            case "Capsule": return PrimitiveType.Capsule;
            case "Cube": return PrimitiveType.Cube;
            case "Cylinder": return PrimitiveType.Cylinder;
            default: return PrimitiveType.Sphere;
        }
    }
    public Color GetColor() { return color.GetColor(); }
    public Vector3 GetPosition() { return position.GetPosition(); }
}
