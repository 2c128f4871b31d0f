/*
 * Builds one display per unit proxy on the second Update, stacking them from startingPoint by a
 * fixed offset and moving the scroll area's far point by the offset of the last display.
 */
using UnityEngine;
using System.Collections.Generic;
using Buttons2D;

public class C_UnitList: MonoBehaviour
{
	public C_UnitDisplay unitDisplayPrefab;
	public List<C_UnitDisplay> unitDisplays;

	public Transform startingPoint;
	public Vector2 offset;

	public Vector2 addPointBOffset;
	public ScrollArea scrollField;

	/// <summary>
	/// Counts down once per Update, so the list is built on the second frame and never again.
	/// </summary>
	protected int initWait = 2;


	void Update ()
	{
		if(initWait > 0)
		{
			initWait--;
			if(initWait == 0)
			{
				InitUnitList();
			}
		}
	}

	protected void InitUnitList()
	{
		unitDisplays = new List<C_UnitDisplay>();
		Transform parent = transform;
		Vector2 pos = new Vector2(startingPoint.position.x,startingPoint.position.y);
		
		Vector2 newOffset = Vector2.zero;
		int count = C_UnitManager.unitManager.unitProxies.Count;
		for(int i = 0; i < count; i++)
		{
			C_UnitDisplay newDisplay = (C_UnitDisplay)Instantiate(unitDisplayPrefab, pos+newOffset, Quaternion.identity);
			unitDisplays.Add(newDisplay);
			unitDisplays[i].unit = C_UnitManager.unitManager.unitProxies[i];
			newDisplay.transform.parent = parent;
			// The offset stops growing at the last display, so three units with offset (0,-2) end
			// at (0,-4), and that value goes to pointB.
			if(i < count-1)
			{
				newOffset+=offset;
			}
		}
		
		if(scrollField != null)
		{
			scrollField.pointB.position+=new Vector3(newOffset.x+addPointBOffset.x, newOffset.y+addPointBOffset.y, 0f);
		}
	}
}
