/*
 * Places this object on an edge or corner of the nearest AutoResolution above it in the hierarchy.
 * On Start it connects itself, unless the AutoResolution already did so. AutoResolution calls
 * UpdateAnchor again whenever its borders change, so the position follows the screen size.
 */
using UnityEngine;

public class AutoRes_Anchor : MonoBehaviour
{
	protected AutoResolution autoResolution;
	
	public Alignment alignTo;

	// Use this for initialization
	void Start()
	{
		if (autoResolution == null)
		{
			ConnectTo(FindAutoResolution(transform));
			UpdateAnchor();
		}
	}
	
	/// <summary>
	/// Checks this transform first, then each parent in turn, so the nearest AutoResolution wins;
	/// returns null when the root is passed without finding one.
	/// </summary>
	protected AutoResolution FindAutoResolution(Transform trf)
	{
		AutoResolution autoRes = trf.GetComponent<AutoResolution>();
		
		if (autoRes != null)
			{ return autoRes; }
		
		if (trf.parent != null)
			{ return FindAutoResolution(trf.parent); }
		
		return null;
	}

	public void ConnectTo(AutoResolution autoRes)
	{
		autoResolution = autoRes;
		autoResolution.AddAnchor(this);
	}

	/// <summary>
	/// Starts from the AutoResolution's own position and keeps this object's z, so any axis the
	/// alignment doesn't name stays centred; for example, top keeps the centre x and takes the top
	/// border as y.
	/// </summary>
	public void UpdateAnchor()
	{
		Vector3 pos = autoResolution.transform.position;
		pos.z = transform.position.z;

		switch (alignTo)
		{
			case Alignment.left:
				pos.x = autoResolution.left;
				break;
			case Alignment.top:
				pos.y = autoResolution.top;
				break;
			case Alignment.right:
				pos.x = autoResolution.right;
				break;
			case Alignment.bottom:
				pos.y = autoResolution.bottom;
				break;
			case Alignment.topLeft:
				pos.x = autoResolution.left;
				pos.y = autoResolution.top;
				break;
			case Alignment.topRight:
				pos.x = autoResolution.right;
				pos.y = autoResolution.top;
				break;
			case Alignment.bottomLeft:
				pos.x = autoResolution.left;
				pos.y = autoResolution.bottom;
				break;
			case Alignment.bottomRight:
				pos.x = autoResolution.right;
				pos.y = autoResolution.bottom;
				break;
		}

		transform.position = pos;
	}
}
