/*
 * Builds an oak at chunk column (10, 10) from height y. It has a voxel 3 trunk from y - 1 to y + 3
 * and a solid 3x3 block of voxel 9 leaves from y + 4 to y + 8, and BuildTrees may add random
 * clumps at the crown corners.
 */
using UnityEngine;

public class TreeGenOak : MonoBehaviour {

	
	public static int Random1Lev = 3;
	public static int  Random2Lev = 3;
	public static int  Random3Lev = 3;
	public static int  Random4Lev = 3;
	public static int  Random5Lev = 3;

	public static void BuildTree(int y,Chunk chunk){

		for(int a = 0; a <5; a++){
			chunk.SetVoxel(10,y+a-1,10, 3, true);
		
			if(a >=0){
				chunk.SetVoxel(10,y+a+4,10,9, true);
				chunk.SetVoxel(10,y+4+a,11,9, true);
				chunk.SetVoxel(11,y+4+a,10,9, true);
				chunk.SetVoxel(10,y+4+a,9,9, true);
				chunk.SetVoxel(9,y+4+a,10,9, true);
				chunk.SetVoxel(11,y+4+a,11,9, true);
				chunk.SetVoxel(11,y+4+a,9,9, true);
				chunk.SetVoxel(9,y+4+a,9,9, true);
				chunk.SetVoxel(9,y+4+a,11,9, true);
			}
		}
	
		for (int rows = 5; rows <=8; rows ++){
			for (int row1 = 9; row1<=11; row1++){
				for (int row2 = 9; row2<=11; row2++){
					// Only the four corners, with 9 or 11 on both axes, seed clumps: one per level
					// from y + 5 to y + 8, each with chance 1/3.
					if(row1!= 10 && row2 !=10 && rows == 5)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random1Lev);
					if(row1!= 10 && row2 !=10 && rows == 6)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random2Lev);
					if(row1!= 10 && row2 !=10 && rows == 7)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random3Lev);
					if(row1!= 10 && row2 !=10 && rows == 8)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random4Lev);
				}
			}
		}
	}
}
