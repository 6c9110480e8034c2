/*
 * Reuses all ad handling from AdmobAndroidController with its own ids in Init, and deactivates its
 * GameObject in Start.
 */
using UnityEngine;

public class AdmobIOSController : AdmobAndroidController 
{
	public override void Init ()
	{
		ADMOB_APP_IDS["Banner"] = "YOUR_IOS_BANNER_AD_UNIT_ID";
		ADMOB_APP_IDS["FullScreen"] = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		ADMOB_APP_IDS["Video"] = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	}

	// Use this for initialization
	void Start () 
	{
		this.gameObject.SetActive(false);
	}
}
