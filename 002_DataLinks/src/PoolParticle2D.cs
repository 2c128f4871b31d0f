/*
 * Pooled 2D particle that, on each pull, picks a random life span, velocity, spin, angle, scale
 * and sprite within its ranges. It then moves itself each frame by simple integration until its
 * life runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolParticle2D : ObjectPoolObj {
	
	public float maxLifeTime;
	
	public Vector2 startVelocityMin;
	public Vector2 startVelocityMax;
	protected Vector2 velocity;
	
	public Vector2 constantAcceleration;
	
	public float startAngleMin;
	public float startAngleMax;
	
	public float startAngularVelocityMin;
	public float startAngularVelocityMax;
	protected float angularVelocity;
	
	public float startScaleMin;
	public float startScaleMax;
	protected float scale;
	
	protected SpriteRenderer spriteRenderer;
	public List<Sprite> possibleSprites;
	
	void Awake(){
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	public override void Initialize(){
		base.Initialize();
		
		// Overrides the timer the base set from lifeTime with a value between lifeTime and
		// maxLifeTime.
		lifeTimer = Random.Range(lifeTime, maxLifeTime);
		velocity = new Vector2(Random.Range(startVelocityMin.x, startVelocityMax.x), Random.Range(startVelocityMin.y, startVelocityMax.y));
		angularVelocity = Random.Range(startAngularVelocityMin, startAngularVelocityMax);
		
		Vector3 angles = transform.localEulerAngles;
		angles.z = Random.Range(startAngleMin, startAngleMax);
		transform.localEulerAngles = angles;
		
		// Scale is left unchanged when neither bound is above zero.
		if(startScaleMin > 0 || startScaleMax > 0){
			scale = Random.Range(startScaleMin, startScaleMax);
			transform.localScale = Vector3.one * scale;
		}
		
		if(possibleSprites.Count > 0){
			// Integer Random.Range excludes the count, so every sprite index it picks is valid.
			spriteRenderer.sprite = possibleSprites[Random.Range(0, possibleSprites.Count)];
		}
	}
	
	protected override void PoolObjUpdate(){
		base.PoolObjUpdate();
		
		// Velocity is updated before position. From (0, 5) with acceleration (0, -10) and
		// deltaTime 0.1, velocity becomes (0, 4) and y rises by 0.4.
		velocity += constantAcceleration * Time.deltaTime;
		
		Vector3 pos = transform.position;
		pos.x += velocity.x * Time.deltaTime;
		pos.y += velocity.y * Time.deltaTime;
		transform.position = pos;
		
		Vector3 angles = transform.localEulerAngles;
		angles.z += angularVelocity * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
