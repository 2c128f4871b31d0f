/*
 * Moves a magnifying-glass sprite along the buy progress bar of the unit being searched, then
 * eases it back to its start x when no search runs.
 */
using UnityEngine;

public class C_BustedSearching : MonoBehaviour {
	public C_UnitList unitList;

	public SpriteRenderer lookingGlass;
	protected float baseX;

	public float lerpSpeed;

	void Start() {
		// Starting x, used as the resting spot between searches.
		baseX = lookingGlass.transform.position.x;
	}

	void Update() {
		BustedSearchUpdate();
	}

	protected void BustedSearchUpdate() {
		C_BustedManager bustedManager = C_UnitManager.unitManager.bustedManager;
		Vector3 lookPos = lookingGlass.transform.position;
		if (bustedManager.bustedData.searchTimer > 0 && bustedManager.bustedData.chosenUnitIndex >= 0 && bustedManager.bustedData.chosenUnitIndex < unitList.unitDisplays.Count) {
			C_UnitDisplay unitDisplay = unitList.unitDisplays[bustedManager.bustedData.chosenUnitIndex];
			Vector3 start = unitDisplay.buyProgress.progressBar.position;
			Vector3 end = unitDisplay.buyProgress.endPoint.position;

			// Position follows searchTimer / searchTime. With an extra search percentage above 1,
			// it starts beyond the end point and sweeps toward the bar's start.
			lookPos = start + (end - start) * (bustedManager.bustedData.searchTimer / bustedManager.searchTime);
		} else {
			lookPos.x = baseX;
		}

		// Only x is eased; y and z jump straight to lookPos, which keeps the current y and z when
		// idle.
		lookPos.x = Mathf.Lerp(lookingGlass.transform.position.x, lookPos.x, lerpSpeed * Time.deltaTime);
		lookingGlass.transform.position = lookPos;
	}
}
