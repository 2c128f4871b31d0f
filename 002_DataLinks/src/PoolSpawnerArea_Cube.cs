/*
 * Places an object at this transform's position plus a random offset on each axis. With position
 * (5,0,0), min (-1,0,0) and max (1,2,0), x falls in 4 to 6 and y in 0 to 2.
 */
using UnityEngine;

public class PoolSpawnerArea_Cube : PoolSpawnerArea {
	
	public Vector3 minRange;
	public Vector3 maxRange;
	
	public override void RandomizeObjectLocation(ObjectPoolObj obj){
		Vector3 rPos = transform.position;
		
		rPos.x += Random.Range(minRange.x, maxRange.x);
		rPos.y += Random.Range(minRange.y, maxRange.y);
		rPos.z += Random.Range(minRange.z, maxRange.z);
		
		obj.transform.position = rPos;
	}
}
