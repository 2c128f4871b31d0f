/*
 * Shakes and knocks back every registered object by moving its local x and y each frame. Instances
 * join a shared list on Awake and leave it on destroy, and the static methods fan one request out
 * to all of them. A shake fades linearly over lingerTime, while a knockback offset eases back to
 * zero at knockBackRestore per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenShake : MonoBehaviour
{
	protected static List<ScreenShake> screenShakers;

	public float frequency;
	protected float strength;
	public float lingerTime;
	protected float timeLeft;
	protected float xFreqOffset;
	protected float yFreqOffset;
	
	public bool knockbackEnabled;
	public float knockBackRestore;
	protected Vector2 knockBackOffset;

	public static void ShakeAll(float strength)
	{
		if (strength > 0)
		{
			for (int i = 0; i < screenShakers.Count; i++)
				{ screenShakers[i].Shake(strength); }
		}
	}

	/// <summary>
	/// Scales the direction to the given length, e.g. (3, 4) with strength 10 gives (6, 8).
	/// </summary>
	public static void KnockbackAllNormalized(float x, float y, float strength)
	{
		Vector2 normVec = new Vector2(x, y).normalized * strength;
		KnockbackAll(normVec.x, normVec.y);
	}

	/// <summary>
	/// The angle is in degrees from the +x axis, e.g. 90 with strength 5 gives (0, 5).
	/// </summary>
	public static void KnockbackAllAngular(float strength, float angle)
	{
		float rad = angle * Mathf.Deg2Rad;
		
		KnockbackAll(Mathf.Cos(rad) * strength, Mathf.Sin(rad) * strength);
	}
	
	public static void KnockbackAll(float x, float y)
	{
		for (int i = 0; i < screenShakers.Count; i++)
			{ screenShakers[i].Knockback(x, y); }
	}
	
	void Awake()
	{
		if (screenShakers == null)
			{ screenShakers = new List<ScreenShake>(); }
		
		screenShakers.Add(this);

		knockBackOffset = Vector2.zero;
	}
	
	void OnDestroy()
	{
		screenShakers.Remove(this);
	}

	/// <summary>
	/// A new shake replaces any running one instead of adding to it; random phases up to 1.5π keep
	/// x, y and separate shakers out of step.
	/// </summary>
	public void Shake(float strength)
	{
		if (strength > 0)
		{
			this.strength = strength;
			timeLeft = lingerTime;
			xFreqOffset = Random.Range(0.0f, Mathf.PI * 1.5f);
			yFreqOffset = Random.Range(0.0f, Mathf.PI * 1.5f);
		}
	}
	
	/// <summary>
	/// Replaces the current offset rather than adding to it, and does nothing when knockback is
	/// disabled.
	/// </summary>
	public void Knockback(float x, float y)
	{
		if (knockbackEnabled)
			{ knockBackOffset = new Vector2(x, y); }
	}

	// Update is called once per frame
	void Update()
	{
		ScreenShakeUpdate();
	}
	
	/// <summary>
	/// x and y are set around local zero plus the knockback offset, not around the prior position.
	/// With strength 0.4 and lingerTime 0.5, the amplitude is 0.2 after 0.25 seconds; an offset of
	/// (6, 8) with knockBackRestore 20 is gone after 0.5 seconds.
	/// </summary>
	protected void ScreenShakeUpdate()
	{
		Vector3 posData = transform.localPosition;

		if (knockbackEnabled && knockBackOffset != Vector2.zero)
		{
			knockBackOffset = Vector2.MoveTowards(knockBackOffset, Vector2.zero, knockBackRestore * Time.deltaTime);

			posData.x = knockBackOffset.x;
			posData.y = knockBackOffset.y;
		}
	
		if (timeLeft > 0)
		{
			float useStrength = strength * (timeLeft / lingerTime);
			posData.x = knockBackOffset.x + Mathf.Sin(Time.timeSinceLevelLoad * frequency + xFreqOffset) * useStrength;
			posData.y = knockBackOffset.y + Mathf.Cos(Time.timeSinceLevelLoad * frequency + yFreqOffset) * useStrength;
			transform.localPosition = posData;
		
			timeLeft -= Time.deltaTime;
		
			if (timeLeft <= 0)
			{
				posData.x = knockBackOffset.x;
				posData.y = knockBackOffset.y;
			}
		}

		if (transform.localPosition != posData)
			{ transform.localPosition = posData; }
	}
}
