/*
 * Builds one automate row per unit proxy in the unit manager, placing each row one offset further
 * than the last and parenting it under this object. Each row gets its unit and the shared success
 * popup. After building, the scroll area's end point is pushed out by the total offset so
 * scrolling covers every row.
 */
using UnityEngine;
using System.Collections.Generic;
using Buttons2D;

public class C_AutomateList : MonoBehaviour {
	public C_AutomateArea automateAreaPrefab;

	public Transform startingPoint;
	public Vector2 offset;
	public Vector2 addPointBOffset;
	public ScrollArea scrollField;

	public C_AutomateSuccess automatedPopup;

	/// <summary>
	/// Counts down in Update, so the list is built exactly once, on the second frame.
	/// </summary>
	protected int initWait = 2;

	void Update() {
		if (initWait > 0) {
			initWait -= 1;
			if (initWait == 0) {
				InitUnitList();
			}
		}
	}

	/// <summary>
	/// Example with 4 units and offset (0,-2): rows go to 0, -2, -4 and -6 from the start point,
	/// and addedOffset ends at (0,-6).
	/// </summary>
	protected void InitUnitList() {
		List<C_AutomateArea> automateAreas = new List<C_AutomateArea>();

		Transform parent = transform;
		Vector2 start = new Vector2(startingPoint.position.x, startingPoint.position.y);
		Vector2 addedOffset = Vector2.zero;
		int unitCount = C_UnitManager.unitManager.unitProxies.Count;
		for (int i = 0; i < unitCount; ++i) {
			C_AutomateArea newArea = (C_AutomateArea)Instantiate(automateAreaPrefab,
															 start + addedOffset,
															 Quaternion.identity);
			automateAreas.Add(newArea);
			automateAreas[i].unit = C_UnitManager.unitManager.unitProxies[i];
			automateAreas[i].automatedPopup = automatedPopup;
			newArea.transform.parent = parent;

			// The offset is not added after the last row, so addedOffset is (count-1)*offset and
			// not count*offset.
			if (i < unitCount - 1) {
				addedOffset = addedOffset + offset;
			}
		}

		// With zero units, addedOffset stays zero and pointB moves by addPointBOffset alone.
		if (scrollField != null) {
			scrollField.pointB.position += new Vector3(addedOffset.x + addPointBOffset.x, addedOffset.y + addPointBOffset.y, 0);
		}
	}
}
