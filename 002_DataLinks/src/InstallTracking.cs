/*
 * Starts install tracking through the MATSDK bindings once a countdown ends, passing the
 * configured IDs, the package name and the GenericInfo.UserID value, then measures a session.
 */
using UnityEngine;
using GA.API;

public class InstallTracking : MonoBehaviour {
  public string packageName;
  public string conversionKey;
  public string advertiserId;
  public float timer;

	// Update is called once per frame
	void Update () {
    // A timer of zero or less never starts tracking; after one run the timer stays at or below
    // zero, so the setup does not repeat.
    if (timer > 0) {
      timer -= Time.deltaTime;
      if (timer <= 0) {
        CoreDebug.Log("MAT: Init");
        MATSDK.MATBinding.Init(advertiserId, conversionKey);
        MATSDK.MATBinding.SetPackageName(packageName);
        MATSDK.MATBinding.SetUserId(GA.API.GenericInfo.UserID);
        if (CoreDebug.debug) {
          CoreDebug.Log("MAT: Debug");
          MATSDK.MATBinding.SetDebugMode(true);
          MATSDK.MATBinding.SetAllowDuplicates(true);
        }
        CoreDebug.Log("MAT: MeasureSession");
        MATSDK.MATBinding.MeasureSession();
      }
    }
 	}
}
