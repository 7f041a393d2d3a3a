using UnityEngine;

/// <summary>
/// Fills every voxel whose world Y level is below 8 with block 38 and leaves the rest untouched.
/// </summary>
public class FlatTerrainGenerator : TerrainGenerator
{
    public override void GenerateVoxelData()
    {
        // Used to turn local y into a world level, so chunks with index 1 and up stay empty when
        // the side length is at least 8.
        int yChunkLevel = chunk.ChunkIndex.y; // Which chunk up/down we are.
        int chunkSize = Engine.ChunkSideLength;

        for (int y = 0; y < chunkSize; y++)
        {
            for (int x = 0; x < chunkSize; x++)
            {
                for (int z = 0; z < chunkSize; z++)
                {
                    // Going up a chunk height means we go up the voxel indexes by the chunk's side length.
                    int yLevel = y + chunkSize * yChunkLevel;
                     
                    // With a side length of 16, chunk y index 0 fills local rows 0 to 7. A
                    // negative chunk index gives negative levels and is filled completely.
                    if (yLevel < 8)
                    {
                        chunk.SetVoxelSimple(x, y, z, 38);
                    }
                }
            }
        }
    }
}
