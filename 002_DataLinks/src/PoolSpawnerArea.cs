/*
 * Base for shapes that place a spawned pool object at a random spot.
 */
using UnityEngine;

public abstract class PoolSpawnerArea : MonoBehaviour {
	
	public abstract void RandomizeObjectLocation(ObjectPoolObj obj);
}
