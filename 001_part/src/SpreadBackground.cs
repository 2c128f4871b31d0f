using UnityEngine;

public class SpreadBackground: MonoBehaviour
{

	public AutoResolution autoRes;

	public float normalWidth;
	
	protected bool initd;

	void Update ()
	{
		if(! initd)
		{
			initd = true;
			// Stretches the sprite horizontally across the screen width, measured against its
			// normal unstretched width. This is done once, on the first Update.
			float screenWidth = autoRes.right - autoRes.left;
			Vector3 tempScale = transform.localScale;
			tempScale.x = screenWidth/normalWidth;
			transform.localScale = tempScale;
		}
	}
}
