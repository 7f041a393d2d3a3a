/*
 * Builds a pine at chunk column (10, 10). It has a voxel 3 trunk from y - 1 to y + 10, and its
 * voxel 9 leaf layers alternate between 3x3 squares and plus shapes.
 */
using UnityEngine;


public class TreeGenPine : MonoBehaviour {

	public static void BuildTree(int y,Chunk chunk){

		Debug.Log ("GeneratePine");

		for(int a = 0; a <12; a++){
			chunk.SetVoxel(10,y+a-1,10, 3, true);
		
			// Later trunk writes replace the lower leaf centres, so only the layers at y + 11 and
			// y + 12 keep a leaf centre.
			if(a==0 || a ==3 ||a ==6){
				chunk.SetVoxel(10,y+a+5,10,9, true);
				chunk.SetVoxel(10,y+5+a,11,9, true);
				chunk.SetVoxel(11,y+5+a,10,9, true);
				chunk.SetVoxel(10,y+5+a,9,9, true);
				chunk.SetVoxel(9,y+5+a,10,9, true);
				chunk.SetVoxel(11,y+5+a,11,9, true);
				chunk.SetVoxel(11,y+5+a,9,9, true);
				chunk.SetVoxel(9,y+5+a,9,9, true);
				chunk.SetVoxel(9,y+5+a,11,9, true);
			}
		
			if(a ==1 ||a==4||a==7) {
				chunk.SetVoxel(10,y+a+5,10,9, true);
				chunk.SetVoxel(10,y+5+a,11,9, true);
				chunk.SetVoxel(11,y+5+a,10,9, true);
				chunk.SetVoxel(10,y+5+a,9,9, true);
				chunk.SetVoxel(9,y+5+a,10,9, true);
			}
		}
	
	}
}
