/*
 * Activator that stops (index 0), starts (index 1) or toggles (index 2) the PoolSpawner on itself
 * or a child, then completes for any index.
 */
using UnityEngine;
using Activators;

public class PoolSpawnerEnabler : Activator {
	
	protected PoolSpawner spawner;
	
	void Awake(){
		spawner = gameObject.GetComponentInChildren<PoolSpawner>();
	}
	
	protected override void OnActivate(int activationIndex = 0){
		switch(activationIndex){
		case 0:
			spawner.spawning = false;
			break;
		case 1:
			spawner.spawning = true;
			break;
		case 2:
			spawner.spawning = !spawner.spawning;
			break;
		}
		Complete();
	}
}
