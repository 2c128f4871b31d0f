/*
 * Pooled popup that shows a signed score, then on each pool update drifts by constantVelocity and
 * grows to full scale.
 */
using UnityEngine;

public class ScorePopup : ObjectPoolObj
{
	public Vector3 constantVelocity;
	public float scaleUpTime;
	public SpriteText text;

	/// <summary>
	/// A zero score leaves the popup untouched; 50 shows "+50" and -20 shows "-20".
	/// </summary>
	public void InitScore(int score, Vector3 position)
	{
		if (score != 0)
		{
			transform.position = position;

			if (scaleUpTime > 0)
				{ transform.localScale = Vector3.zero; }

			// SORTING
			text.GetComponent<Renderer>().sortingOrder = 5;
			
			// set score text
			if (score > 0)
			{
				text.text = "+" + score;
			}
			else
			{
				text.text = "" + score;
			}
		}
	}
	
	protected override void PoolObjUpdate()
	{
		base.PoolObjUpdate();
		
		if (gameObject.activeSelf)
		{
			if (constantVelocity != Vector3.zero)
				{ transform.position += constantVelocity * Time.deltaTime; }
			
			// The step is a vector length, so with scaleUpTime 0.5 the trip from zero to one,
			// about 1.73 long, takes about 0.87 seconds.
			if (transform.localScale != Vector3.one)
				{ transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, Time.deltaTime / scaleUpTime); }
		}
	}
}
