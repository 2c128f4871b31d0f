/*
 * Once at Start, activates enabledOnMobile and deactivates disabledOnMobile on mobile, and does
 * the reverse on every other platform, so each listed object is set one way or the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class MobileSceneAdjust : MonoBehaviour
{
	public List<GameObject> enabledOnMobile;
	public List<GameObject> disabledOnMobile;
	
	void Start()
	{
		SceneAdjust();
	}
	
	protected void SceneAdjust()
	{
		if (GameUtility.activePlatform == PlatformType.Mobile)
		{
			for (int i = 0; i < enabledOnMobile.Count; i++)
				{ enabledOnMobile[i].SetActive(true); }

			for (int i = 0; i < disabledOnMobile.Count; i++)
				{ disabledOnMobile[i].SetActive(false); }
		}
		else
		{
			for (int i = 0; i < enabledOnMobile.Count; i++)
				{ enabledOnMobile[i].SetActive(false); }

			for (int i = 0; i < disabledOnMobile.Count; i++)
				{ disabledOnMobile[i].SetActive(true); }
		}
	}
}
