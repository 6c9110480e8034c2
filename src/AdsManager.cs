using UnityEngine;
using System;
using System.Collections;

public class AdsManager : MonoBehaviour 
{
    public AdmobController mAdmobController;

	private ALTARIXController mAPI;
	public bool IsInitialized = false;
	
	// Use this for initialization
	void Start () 
	{
		mAPI = GameHelper.Instance.AltaRix;
        if (mAdmobController == null)
        {
            Debug.LogError("missing reference");
        }
	}

    /// <summary>
    /// After 0.1 s, IsInitialized is set whether or not ads were removed. The startup scene change
    /// in GameHelper waits for this flag. If reading the server ad data throws, the error is logged
    /// and the flag is set all the same, so the ads keep their own keys.
    /// </summary>
    public IEnumerator InitAds()
    {
        yield return new WaitForSeconds(0.1f);
        try
        {
            // Nếu remove quảng cáo thì tắt luôn
            if (APIConsts.IsRemovedAds == APIConsts.TRUE)
            {
                IsInitialized = true;
            }
            else
            {
                // The server keys are applied only when BannerID is non-empty. FullscreenID is
                // copied alongside it even if empty.
                if (mAPI.adServer.Data.BannerID != string.Empty)
                {
                    mAdmobController.SetAppKey(mAPI.adServer.Data.BannerID, mAPI.adServer.Data.FullscreenID);
                }

                IsInitialized = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            IsInitialized = true;
        }
    }

    #region AdmobThingy
    /// <summary>
    /// Show and hide run only when ads are not removed and InitAds has finished.
    /// </summary>
    public void ShowBanner(AdPosition pos, int w, int h)
	{ 
        try
        {
            if (APIConsts.IsRemovedAds == APIConsts.FALSE && IsInitialized)
            {
                mAdmobController.ShowBanner(pos, w, h);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
	}

    public void HideBanner(AdPosition pos = AdPosition.TOP)
    {
        try
        {
            if (APIConsts.IsRemovedAds == APIConsts.FALSE && IsInitialized)
            {
                mAdmobController.HideBanner();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void CacheFullScreen()
    {
        if (APIConsts.IsRemovedAds == APIConsts.TRUE)
            return;

        if (!IsInitialized)
            return;

        if (APIConsts.IsRemovedAds == APIConsts.FALSE && IsInitialized)
        {
            mAdmobController.CacheFullScreen();
        }
    }

    public void ShowFullScreen()
    {

        try
        {
			if (APIConsts.IsRemovedAds == APIConsts.FALSE && IsInitialized)
	            {
					// The banner is hidden before the full-screen ad is shown.
					HideBanner(AdPosition.TOP);							
					mAdmobController.ShowFullScreen();
					Debug.Log("ShowFullScreen");
	            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

	public void ShowVideo()
	{
		mAdmobController.CreateVideo();
	}

	#endregion
}
