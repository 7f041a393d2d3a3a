/*
 * Builds a birch at chunk column (10, 10) from height y. It has a trunk of voxel 4 and a cross of
 * voxel 9 leaves, and BuildTrees may add random leaf clumps at the four diagonal crown corners
 * from y + 5 to y + 8.
 */
using UnityEngine;

public class TreeGenBirch : MonoBehaviour {

	public static int RandomInt= 2;
	public static int Random1Lev = 2;
	public static int  Random2Lev = 3;
	public static int  Random3Lev =3;
	public static int  Random4Lev = 5;
	public static int  Random5Lev = 20;

	public static int MyRandom;
	public static void BuildTree(int y,Chunk chunk){
	
		for(int a = -1; a < 4; a++)
			chunk.SetVoxel(10,y+a,10, 4, true); 

		// Each pass writes trunk one level below its leaf cross, so the next pass overwrites the
		// previous cross centre. The trunk ends at y + 6, capped by a leaf at y + 7.
		for(int a = 4; a < 8; a++){
			chunk.SetVoxel(10,y+a-1,10, 4, true);
		       
			chunk.SetVoxel(10,y+a,10, 9, true); 
			chunk.SetVoxel(10,y+a,11,9, true);
			chunk.SetVoxel(11,y+a,10,9, true);
			chunk.SetVoxel(10,y+a,9,9, true);
			chunk.SetVoxel(9,y+a,10,9, true);
		}
	
		for (int rows = 5; rows <=8; rows ++){
			for (int row1 = 9; row1<=11; row1++){
				for (int row2 = 9; row2<=11; row2++){
		 
					if(row1!= 10 && row2 !=10 && rows == 5)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random1Lev);
					if(row1!= 10 && row2 !=10 && rows == 6)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random2Lev);
					if(row1!= 10 && row2 !=10 && rows == 7)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random3Lev);
					if(row1!= 10 && row2 !=10 && rows == 8)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,9,Random4Lev);
				}
			}
		}
	}
}
