/*
 * Base for ad controllers: every virtual method here does nothing, and subclasses read ad unit ids
 * from ADMOB_APP_IDS by the keys "Banner", "FullScreen" and "Video".
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAdmobController : MonoBehaviour 
{
	public Dictionary<string, string> ADMOB_APP_IDS = new Dictionary<string, string>()
	{
        { "Banner", "YOUR_DEFAULT_BANNER_AD_UNIT_ID" },
        { "FullScreen", "YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID" },
        { "Video", "YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID" }
	};
	
	public bool IsTestAds = false;
	/// <summary>
	/// Position of the current banner; it is NONE until one has been built.
	/// </summary>
	protected AdPosition bannerPosition = AdPosition.NONE;

    public virtual void Init()
    {

    }

	public virtual void ShowBanner(AdPosition pos, int w, int h)
	{

	}
	
	public virtual void CreateBanner(AdPosition pos, int w, int h)
	{
		
	}
	
	public virtual void HideBanner()
	{

	}
	
	public virtual void CacheFullScreen()
	{

	}
	
	public virtual void ShowFullScreen()
	{
		
	}
	
	public virtual void HideFullScreen()
	{

	}

	public virtual void CreateVideo()
	{
		
	}
	
}
