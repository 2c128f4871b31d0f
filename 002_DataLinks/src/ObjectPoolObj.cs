/*
 * Links a pooled object to its home pool and gives it an optional life span. Initialize activates
 * it and restarts lifeTimer; when Update counts that down to zero, the object runs OnLifeTimeOut
 * and returns itself to the pool.
 */
using UnityEngine;

public class ObjectPoolObj : MonoBehaviour {
	
	protected ObjectPool homePool;
	
	public float lifeTime;
	protected float lifeTimer;
	
	void OnDestroy(){
		PoolObjDestroyed();
	}
	
	protected virtual void PoolObjDestroyed(){
		homePool.RemovePoolObject(this);
	}
	
	void Update(){
		PoolObjUpdate ();
	}
	
	protected virtual void PoolObjUpdate(){
		// A lifeTime of zero or less never times out.
		if(lifeTimer > 0){
			lifeTimer -= Time.deltaTime; 
			if(lifeTimer <= 0){
				OnLifeTimeOut();
				
				RemovePoolObject ();
			}
		}
	}
	
	protected virtual void OnLifeTimeOut(){
	}
	
	public void CreatedByPool(ObjectPool home){
		homePool = home;
	}
	
	public virtual void Initialize(){
		gameObject.SetActive(true);
		
		lifeTimer = lifeTime;
	}
	
	public virtual void RemovePoolObject(){
		homePool.ReturnToPool(this);
		gameObject.SetActive(false);
	}
}
