/*
 * On Awake, moves this screen to its parent's origin and hides it unless dontDeactivate is set.
 */
using UnityEngine;

public class C_SideScreen : MonoBehaviour {
	public bool dontDeactivate;

	void Awake() {
		transform.localPosition = Vector3.zero;
		if (!dontDeactivate) {
			gameObject.SetActive(false);
		}
	}
}
