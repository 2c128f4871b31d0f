/*
 * Keeps a list of reusable copies of poolPrefab and counts how many of them are active.
 * PullPoolObject asks GetNonUsedFromPool for an inactive entry and initializes it; if none is free
 * it falls back to CreateNewPoolObject, which stops adding entries once maxPoolSize is reached.
 * ReturnToPool deactivates an entry and lowers the count. When isPrefab is true, each of these
 * calls is forwarded to the object that GetInstance returns and runs on that object's list
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : AutoInstance {
	
	public GameObject poolPrefab;
	
	/// <summary>
	/// Holds both inactive and active entries; an entry's gameObject.activeSelf is what marks it as
	/// in use.
	/// </summary>
	protected List<ObjectPoolObj> pool;
	public int poolSize{
		get{
			if(pool != null){
				return pool.Count;
			} else {
				return 0;
			}
		}
	}
	
	public Transform parentTo;
	
	/// <summary>
	/// Zero or below means no limit. With 3, once three entries exist and all are active, every
	/// pull returns null.
	/// </summary>
	public int maxPoolSize;
	public bool randomPick;
	
	public ObjectPoolObj GetObject(int i){
		if(i >= 0 && i < pool.Count){
			return pool[i];
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// Raised each time the pool initializes an entry. ReturnToPool lowers it only while the entry
	/// is still active, so returning the same entry twice changes nothing.
	/// </summary>
	protected int activeAmount;
	public int totalActiveAmount{
		get{
			return activeAmount;
		}
	}
	
	void Awake(){
		PoolAwake();
	}
	
	/// <summary>
	/// Claims any entries already in the list: it sets their home pool and parent, then initializes
	/// and counts those that are already active.
	/// </summary>
	protected virtual void PoolAwake(){
		AwakeObj ();
		
		if(pool == null){
			pool = new List<ObjectPoolObj>();
		}
		
		for(int i = 0; i < pool.Count; i++){
			pool[i].CreatedByPool(this);
		
			if(parentTo != null){
				pool[i].transform.parent = parentTo;
			} else {
				pool[i].transform.parent = transform;
			}
			
			if(pool[i].gameObject.activeSelf){
				pool[i].Initialize();
				
				activeAmount++;
			}
		}
	}
	
	/// <summary>
	/// Returns null unless isPrefab is true, so callers then work on their own list.
	/// </summary>
	protected ObjectPool CheckIfPrefabAndGetInstance(){
		if(isPrefab){
			return (ObjectPool)GetInstance (this);
		}
		
		return null;
	}
	
	public ObjectPoolObj PullPoolObject(){
		ObjectPool inst = CheckIfPrefabAndGetInstance();
		if(inst != null){
			return inst.PullPoolObject();
		}

		if(pool == null){
			pool = new List<ObjectPoolObj>();
		}
		
		ObjectPoolObj obj = GetNonUsedFromPool(randomPick);
		if(obj != null){
			obj.Initialize ();
			
			activeAmount++;
			
			return obj;
		} else {
			return CreateNewPoolObject();
		}
	}
	
	public T PullPoolObject<T>() where T : ObjectPoolObj {
		return (T)PullPoolObject();
	}
	
	public ObjectPoolObj GetNonUsedFromPool(bool random){
		ObjectPool inst = CheckIfPrefabAndGetInstance();
		if(inst != null){
			return inst.GetNonUsedFromPool(random);
		}

		if(pool == null){
			pool = new List<ObjectPoolObj>();
		}
		
		List<ObjectPoolObj> randomSelection = null;
		if(random){
			randomSelection = new List<ObjectPoolObj>();
		}
		
		// Without random, the first inactive entry in list order is returned; with it, every
		// inactive entry is gathered first.
		for(int i = 0; i < pool.Count; i++){
			ObjectPoolObj poolObj = pool[i];
			if(!poolObj.gameObject.activeSelf){
				if(!random){
					return poolObj;
				} else {
					randomSelection.Add(poolObj);
				}
			}
		}
		
		if(random && randomSelection.Count > 0){
			// Integer Random.Range excludes its maximum, so with 4 candidates r is 0 to 3.
			int r = Random.Range(0, randomSelection.Count);
			return randomSelection[r];
		}
		
		return null;
	}
	
	public ObjectPoolObj CreateNewPoolObject(){
		ObjectPool inst = CheckIfPrefabAndGetInstance();
		if(inst != null){
			return inst.CreateNewPoolObject();
		}
		
		if(pool == null){
			pool = new List<ObjectPoolObj>();
		}
		
		// Builds the new object at the origin and adds an ObjectPoolObj if the prefab lacks one.
		if(maxPoolSize <= 0 || pool.Count < maxPoolSize){
			GameObject ins = (GameObject)Instantiate(poolPrefab, Vector3.zero, Quaternion.identity);
			ObjectPoolObj poolObjIns = ins.GetComponent<ObjectPoolObj>();
			if(poolObjIns == null){
				poolObjIns = ins.AddComponent<ObjectPoolObj>();
			}
			poolObjIns.CreatedByPool(this);
			
			if(parentTo != null){
				poolObjIns.transform.parent = parentTo;
			} else {
				poolObjIns.transform.parent = transform;
			}
			
			pool.Add(poolObjIns);
			
			// The new object counts as active at once, because Initialize runs before it is
			// returned.
			poolObjIns.Initialize ();
			activeAmount++;
			
			return poolObjIns;
		}

		return null;
	}
	
	public ObjectPoolObj PullAndPlacePoolObject(Vector3 position){
		ObjectPoolObj pulled = PullPoolObject();
		if(pulled != null){
			pulled.transform.position = position;
		}
		return pulled;
	}
	
	public ObjectPoolObj PullAndPlacePoolObject(Quaternion rotation){
		ObjectPoolObj pulled = PullPoolObject();
		if(pulled != null){
			pulled.transform.rotation = rotation;
		}
		return pulled;
	}
	
	
	public ObjectPoolObj PullAndPlacePoolObject(Vector3 position, Quaternion rotation){
		ObjectPoolObj pulled = PullPoolObject();
		if(pulled != null){
			pulled.transform.position = position;
			pulled.transform.rotation = rotation;
		}
		return pulled;
	}
	
	/// <summary>
	/// Drops the entry from the list without touching activeAmount.
	/// </summary>
	public void RemovePoolObject(ObjectPoolObj obj){
		if(pool != null && pool.Contains(obj)){
			pool.Remove(obj);
		}
	}
	
	public virtual void ReturnToPool(ObjectPoolObj obj){
		if(pool != null && pool.Contains(obj)){
			if(obj.gameObject.activeSelf){
				activeAmount--;
				
				obj.gameObject.SetActive(false);
			}
		}
	}
}
