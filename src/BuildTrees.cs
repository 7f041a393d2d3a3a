/*
 * Places a random clump of voxels in a chunk; the tree generators use it to grow leaf clusters at
 * crown corners.
 */
using UnityEngine;

public class BuildTrees : MonoBehaviour {

	public static int  Treshold = 2;
	 
	public static void BuildThreeLevBlocks(int x, int y, int z, Chunk chunk, byte block, int random){

		// Range(0, random) yields 0 to random-1, so each roll succeeds with chance 1/random (one
		// in two for random 2). Nested calls pass random + 1, which makes deeper growth rarer, and
		// recursion stops once |x| or |z| exceeds 12.
		if (UnityEngine.Random.Range (0, random) == random - 1) {
			chunk.SetVoxel (x - 1, y, z - 1, block, true);
		
			if (Random.Range (0, random) == random - 1 && Mathf.Abs (x) - Treshold <= 10 && Mathf.Abs (z) - Treshold <= 10)
				BuildThreeLevBlocks (x - 1, y, z - 1, chunk, block, random + 1);

		
			chunk.SetVoxel (x, y, z, block, true);
		
			chunk.SetVoxel (x + 1, y, z + 1, block, true);

			if (Random.Range (0, random) == random - 1 && Mathf.Abs (x) - Treshold <= 10 && Mathf.Abs (z) - Treshold <= 10)
				BuildThreeLevBlocks (x + 1, y, z + 1, chunk, block, random + 1);

		
			if (Random.Range (0, random) == random - 1 && Mathf.Abs (x) - Treshold <= 10 && Mathf.Abs (z) - Treshold <= 10)
				BuildThreeLevBlocks (x, y + 1, z, chunk, block, random + 1);
		
			if (Random.Range (0, random) == random - 1 && Mathf.Abs (x) - Treshold <= 10 && Mathf.Abs (z) - Treshold <= 10)
				BuildThreeLevBlocks (x, y - 1, z, chunk, block, random + 1);
		}
	}
}
