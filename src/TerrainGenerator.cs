using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TerrainGenerator : MonoBehaviour
{
    public Chunk chunk;
    // Fills chunk with its voxels; the base leaves it empty.
    public virtual void GenerateVoxelData()
    {
    }
}
