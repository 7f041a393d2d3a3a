using UnityEngine;

/// <summary>
/// ObjectSaver keeps only Capsule, Cube and Cylinder; any other type reloads as Sphere.
/// </summary>
public class TypeHolder : MonoBehaviour {
    public PrimitiveType type;
    //In this script we store the primitive type that we will create in prefab.This helps to change some options before we destroy the instance of prefab
}
