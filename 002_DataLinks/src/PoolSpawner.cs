/*
 * Pool that spawns objects on a timer while spawning is true. Each object is placed through the
 * area, if one is set, and then OnSpawn or CouldntSpawn is called.
 */
using UnityEngine;

public class PoolSpawner : ObjectPool {
	
	public float spawnRate;
	protected float spawnTimer;
	
	public bool spawning;
	
	public PoolSpawnerArea area;

	void Awake(){
		PoolAwake();
		SpawnerAwake();
	}
	
	protected void SpawnerAwake(){
		spawnTimer = 1;
		
		if(area == null){
			area = gameObject.GetComponent<PoolSpawnerArea>();
		}
	}
	
	void Update(){
		SpawnerUpdate();
	}
	
	protected void SpawnerUpdate(){
		if(spawning){
			spawnTimer -= Time.deltaTime * spawnRate;
			// spawnRate is spawns per second. At 3 with deltaTime 0.5 the timer drops by 1.5, so
			// the loop runs one or two spawns in that frame to catch up.
			while(spawnTimer <= 0){
				spawnTimer++;
				Spawn();
			}
		}
	}
	
	protected void Spawn(){
		ObjectPoolObj obj = PullPoolObject();
		if(obj != null){
			if(area != null){
				area.RandomizeObjectLocation(obj);
			}
			
			OnSpawn(obj);
		} else {
			CouldntSpawn();
		}
	}
	
	protected virtual void OnSpawn(ObjectPoolObj obj){
		
	}
	
	protected virtual void CouldntSpawn(){
		
	}
}
