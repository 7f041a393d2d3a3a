/*
 * An integer three-dimensional coordinate. It has no Equals override, so it is compared by value
 * through IsEqual.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Index
{
    public int x;
    public int y;
    public int z;
    public Index(int setX, int setY, int setZ)
    {
        x = setX;
        y = setY;
        z = setZ;
    }
    public bool IsEqual(Index to)
    {
        return x == to.x && y == to.y && z == to.z;
    }
}
