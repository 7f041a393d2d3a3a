/*
 * Builds a sakura at chunk column (10, 10) from height y. It has a voxel 3 trunk from y - 1 to y +
 * 3 and a 3x3 crown from y + 4 to y + 8, with its leaves made of voxel 8.
 */
using UnityEngine;


public class TreeGenSakura : MonoBehaviour {
	
	
	public static int RandomInt= 2;
	public static int Random1Lev = 2;
	public static int  Random2Lev = 3;
	public static int  Random3Lev =3;
	public static int  Random4Lev = 5;
	public static int  Random5Lev = 20;

	public static void BuildTree(int y,Chunk chunk){
		
		for(int a = 0; a < 5; a++){
			chunk.SetVoxel(10,y+a-1,10, 3, true);
		
			if(a >=0){
				chunk.SetVoxel(10,y+a+4,10,8, true);
				chunk.SetVoxel(10,y+4+a,11,8, true);
				chunk.SetVoxel(11,y+4+a,10,8, true);
				chunk.SetVoxel(10,y+4+a,9,8, true);
				chunk.SetVoxel(9,y+4+a,10,8, true);
				chunk.SetVoxel(11,y+4+a,11,8, true);
			    chunk.SetVoxel(11,y+4+a,9,8, true);
				chunk.SetVoxel(9,y+4+a,9,8, true);
				chunk.SetVoxel(9,y+4+a,11,8, true);
			}
		}
		
		for (int rows = 5; rows <=8; rows ++){
			for (int row1 = 9; row1<=11; row1++){
				for (int row2 = 9; row2<=11; row2++){
					
					// Corner clumps at levels y + 5 to y + 8 start with chances 1/2, 1/3, 1/3 and
					// 1/5 (Random1Lev to Random4Lev), so clumps become rarer towards the top of
					// the crown.
					if(row1!= 10 && row2 !=10 && rows == 5)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,8,Random1Lev);
					if(row1!= 10 && row2 !=10 && rows == 6)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,8,Random2Lev);
					if(row1!= 10 && row2 !=10 && rows == 7)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,8,Random3Lev);
					if(row1!= 10 && row2 !=10 && rows == 8)BuildTrees.BuildThreeLevBlocks(row1, rows+ y,row2,chunk,8,Random4Lev);
				}
			}
		}
	}
}
