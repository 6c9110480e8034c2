 /*
  * Applies Utils.SoundSetting to its own GameObject on Awake and again each time the object is
  * enabled.
  */
 using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundOnOffChecker : MonoBehaviour 
{
	
	void Awake()
	{
		Utils.SoundSetting(this.gameObject);
	}

	
	void OnEnable () 
	{
		StartCoroutine(LateInit());
	}	
	
	/// <summary>
	/// SoundSetting runs before the first yield, so it executes inside StartCoroutine during
	/// OnEnable rather than a frame later.
	/// </summary>
	IEnumerator LateInit()
	{
		Utils.SoundSetting(this.gameObject);
		yield return null;
	}
}
