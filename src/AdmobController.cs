/*
 * Forwards each ad call to the controller returned by GetAdmobController, which is always the
 * admobAndroid reference.
 */
using UnityEngine;

public class AdmobController : MonoBehaviour {
	

    public BaseAdmobController admobAndroid;
    public BaseAdmobController admobIOS;
    public BaseAdmobController admobWP8;

	public void SetAppKey(string bannerKey, string fullscreenKey)
	{
		// Replaces only the Banner and FullScreen ids; the Video id keeps its earlier value. New
		// ids take effect on the next CreateBanner or CacheFullScreen, since existing ads keep the
		// id they were built with.
		GetAdmobController().ADMOB_APP_IDS["Banner"] = bannerKey;
		GetAdmobController().ADMOB_APP_IDS["FullScreen"] = fullscreenKey;
	}
	
	public void ShowBanner(AdPosition pos, int w, int h)
	{  
        GetAdmobController().ShowBanner(pos, w, h);
	}
	
	public void CreateBanner(AdPosition pos, int w, int h) 
	{
        GetAdmobController().CreateBanner(pos, w, h);
	}
    
    public void HideBanner()
    {
        GetAdmobController().HideBanner();
    }

    public void CacheFullScreen()
    {
        GetAdmobController().CacheFullScreen();
        
    }

    public void ShowFullScreen()
    {
        GetAdmobController().ShowFullScreen();
    }
    
    public void HideFullScreen()
    {
		GetAdmobController().HideFullScreen();
    }

	public void CreateVideo()
	{
		GetAdmobController().CreateVideo();
	}
    
    private BaseAdmobController GetAdmobController()
    {
		return admobAndroid;
    }
    
}
