/*
 * CompressData walks VoxelData once, writing each run of equal values, so [5,5,5,0] gives
 * "5:3,0:1". DecompressData writes the runs back into the existing VoxelData from index 0, so the
 * array must hold at least the sum of the counts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// A chunk's voxels as a run-length string: "id:count" runs, comma-separated, in the chunk's order.
public class ChunkDataFiles : MonoBehaviour
{
    public static string CompressData(Chunk chunk)
    {
        ushort[] data = chunk.VoxelData;
        StringBuilder runs = new StringBuilder();
        for (int i = 0; i < data.Length; )
        {
            int count = 1;
            // A run ends at the end of the array or at the first different value.
            while (i + count < data.Length && data[i + count] == data[i])
                count++;
            if (runs.Length > 0)
                runs.Append(',');
            runs.Append(data[i]).Append(':').Append(count);
            i += count;
        }
        return runs.ToString();
    }

    public static void DecompressData(Chunk chunk, string data)
    {
        int i = 0;
        foreach (string run in data.Split(','))
        {
            string[] parts = run.Split(':');
            int count = int.Parse(parts[1]);
            System.Array.Fill(chunk.VoxelData, ushort.Parse(parts[0]), i, count);
            i += count;
        }
    }
}
