/*
 * Sizes an orthographic camera so the area marked by resolutionLock fits the screen, and publishes
 * the resulting screen borders to AutoRes_Anchor objects. Start registers the anchors and, unless
 * the component is limited to mobile, measures the lock once and fits the camera. LateUpdate
 * refits when the screen size changes and refreshes the borders after each fit, pushing new
 * positions to every registered anchor.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoResolution : MonoBehaviour
{
	public Camera useCamera;
	public Transform resolutionLock;
	public bool invert;
	public bool mobileExclusive;

	protected bool updateBorders;
	protected float leftOffset;
	protected float topOffset;
	protected float rightOffset;
	protected float bottomOffset;

	protected float originalSize;

	/// <summary>
	/// Half-extents of the locked area: the absolute distance from the camera to resolutionLock on
	/// each axis.
	/// </summary>
	protected Vector2 pointPos;

	protected float screenHorizontal;
	protected float screenVertical;

	protected float lastWidth;
	protected float lastHeight;

	protected List<AutoRes_Anchor> anchors;

	public float left
	{
		get { return transform.position.x + leftOffset; }
	}

	public float top
	{
		get { return transform.position.y + topOffset; }
	}

	public float right
	{
		get { return transform.position.x + rightOffset; }
	}

	public float bottom
	{
		get { return transform.position.y + bottomOffset; }
	}

	// Use this for initialization
	void Start()
	{
		if (anchors == null)
			{ anchors = new List<AutoRes_Anchor>(); }

		AutoRes_Anchor[] newanchors = gameObject.GetComponentsInChildren<AutoRes_Anchor>();

		for (int i = 0; i < newanchors.Length; i++)
			{ newanchors[i].ConnectTo(this); }

		// The offsets are still zero here, so anchors take this object's position until
		// BorderRefresh moves them; when mobileExclusive is set off mobile, neither call below
		// runs and the offsets stay zero.
		for (int i = 0; i < anchors.Count; i++)
			{ anchors[i].UpdateAnchor(); }

		if (!mobileExclusive || GameUtility.activePlatform == PlatformType.Mobile)
		{
			InitFixResolution();
			FixResolution();
		}
	}

	public AutoRes_Anchor GetAlignmentAnchor(Alignment align)
	{
		for (int i = 0; i < anchors.Count; i++)
		{
			if (anchors[i].alignTo == align)
				{ return anchors[i]; }
		}
	
		return null;
	}
	
	public void AddAnchor(AutoRes_Anchor anchor)
	{
		if (anchors == null)
			{ anchors = new List<AutoRes_Anchor>(); }
		
		if (!anchors.Contains(anchor))
			{ anchors.Add(anchor); }
	}

	protected void InitFixResolution()
	{
		pointPos = resolutionLock.position - useCamera.transform.position;
		pointPos = new Vector2(Mathf.Abs(pointPos.x), Mathf.Abs(pointPos.y));

		BorderRefresh();
	}
	
	/// <summary>
	/// Example: a lock at (8, 4.5) gives an aspect of about 1.78; on a 4:3 screen useAspect is
	/// 0.75, so the non-inverted size is max(4.5, 6) = 6, whose half-width of 6 × 1.33 = 8 just
	/// holds the lock. Inverted takes the minimum, 4.5, so the height matches and x = 8 falls
	/// outside the view.
	/// </summary>
	protected void FixResolution()
	{
		float aspect = pointPos.x / pointPos.y;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float useAspect = screenAspect / aspect;

		if (GameUtility.activePlatform == PlatformType.Mobile)
		{
			// Returning here leaves lastWidth and lastHeight unchanged, so a size that contradicts
			// the allowed orientation is retried from LateUpdate every frame until it fits.
			if ((Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight) && (!Screen.autorotateToPortrait && !Screen.autorotateToPortraitUpsideDown))
			{
				// landscape only
				if (screenAspect < 1.0f)
					{ return; }
			}
			else
			{
				// portrait
				if (screenAspect > 1.0f)
					{ return; }
			}
		}

		if (!invert)
			{ useCamera.orthographicSize = Mathf.Max(pointPos.y, pointPos.y / useAspect); }
		else
			{ useCamera.orthographicSize = Mathf.Min(pointPos.y, pointPos.y / useAspect); }

		updateBorders = true;
		lastWidth = Screen.width;
		lastHeight = Screen.height;
	}

	void LateUpdate()
	{
		if (updateBorders)
			{ BorderRefresh(); }

		if (!mobileExclusive || GameUtility.activePlatform == PlatformType.Mobile)
		{
			if (Screen.width != lastWidth || Screen.height != lastHeight)
				{ FixResolution(); }
		}
	}

	/// <summary>
	/// Borders are offsets from this object's position: the half-height is the orthographic size
	/// and the half-width is that times the screen aspect, so size 6 on a 4:3 screen gives ±8 by
	/// ±6.
	/// </summary>
	protected void BorderRefresh()
	{
		updateBorders = false;
		
		float width = Screen.width;
		float height = Screen.height;
		float aspect = width / height;

		leftOffset = -useCamera.orthographicSize * aspect;
		topOffset = useCamera.orthographicSize;
		rightOffset = useCamera.orthographicSize * aspect;
		bottomOffset = -useCamera.orthographicSize;

		lastWidth = Screen.width;
		lastHeight = Screen.height;

		for (int i = 0; i < anchors.Count; i++)
			{ anchors[i].UpdateAnchor(); }
	}
}
