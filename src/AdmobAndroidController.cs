/*
 * Drives Google Mobile Ads for one banner, one full-screen interstitial and one interstitial used
 * as video, keyed by the ADMOB_APP_IDS entries "Banner", "FullScreen" and "Video". Init writes
 * this platform's ids into that dictionary. The banner is created lazily and rebuilt only when the
 * requested position changes. The full-screen ad is loaded ahead by CacheFullScreen and shown
 * later only if loaded, while the video ad is shown as soon as its load event fires. Most public
 * calls catch and log exceptions instead of passing them on, and the event handlers only print.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobAndroidController : BaseAdmobController
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private InterstitialAd videoView;

	// Use this for initialization
	void Start () {

	}

	public override void Init ()
	{
		// Overwrites any ids set earlier, including those from AdmobController.SetAppKey, so the
		// order of Init and SetAppKey decides which ids are used.
		ADMOB_APP_IDS["Banner"] = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		ADMOB_APP_IDS["FullScreen"] = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		ADMOB_APP_IDS["Video"] = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	}

	public override void ShowBanner(AdPosition pos, int w, int h)
	{
		
		try{
			if(bannerView == null)
				CreateBanner(pos, w, h);
			else 
			{
			
				// Example: with a banner at TOP, a call with BOTTOM destroys it and builds a new
				// one at BOTTOM; a second BOTTOM call only shows the existing view.
				if(bannerPosition != pos)
				{
					if(bannerView != null)
					{
						bannerView.Hide();
						bannerView.Destroy();
					}
					CreateBanner(pos, w, h); 
				}
				
			}	
						
			// Runs on every path, including right after creation. If CreateBanner left bannerView
			// null, the resulting exception is logged by the catch below.
			bannerView.Show();
						
		}catch(Exception e){
			Debug.Log(e.Message);
		}
        
	}
	
	public override void CreateBanner(AdPosition pos, int w, int h)
	{
        try
        {

            string adID = ADMOB_APP_IDS["Banner"];
            // The size is always AdSize.SmartBanner.
            bannerView = new BannerView(adID, AdSize.SmartBanner, pos);

            bannerView.OnAdLoaded += this.HandleAdLoaded;
            bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            bannerView.OnAdOpening += this.HandleAdOpened;
            bannerView.OnAdClosed += this.HandleAdClosed;
            bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

            bannerView.LoadAd(new AdRequest.Builder().Build());
			// Recorded last, so ShowBanner compares later requests against the position of the
			// banner actually built.
			bannerPosition = pos;

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
	}

    public override void HideBanner()
    {
        try
        {
            if (bannerView != null)
            {
                // Only hides. The loaded view is kept, so a later ShowBanner at the same position
                // shows it again without a new load.
                bannerView.Hide();
            }

        }catch(Exception e){
			Debug.Log(e.Message);
		}
    }

    public override void CacheFullScreen()
    {
        try
        {
            string adID = ADMOB_APP_IDS["FullScreen"];            
            // Each call destroys the previous InterstitialAd, then builds a fresh one and starts
            // loading it. Handlers are attached before LoadAd so the load events are not missed.
            if (interstitial != null)
                interstitial.Destroy();
            interstitial = new InterstitialAd(adID);            
            
            interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += this.HandleInterstitialOpened;
            interstitial.OnAdClosed += this.HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
            
            interstitial.LoadAd(new AdRequest.Builder().Build());

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }      
    }
	
	public override void ShowFullScreen()
	{
		try {
            // If nothing is loaded yet, the call does nothing. Before the first CacheFullScreen,
            // interstitial is null and the exception is logged.
            if (interstitial.IsLoaded()) {
                interstitial.Show();
            }
			
		} catch (Exception e) {
			Debug.Log(e.Message);
		}
	}
    
    public override void HideFullScreen()
    {
		try {
			
			// The reference stays; CacheFullScreen must run again before another ad can be shown.
			interstitial.Destroy();

		} catch (Exception e) {
			Debug.Log(e.Message);
		}
    }

    /// <summary>
    /// Same check as ShowFullScreen but without the try block, so errors reach the caller.
    /// </summary>
    protected void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

	public override void CreateVideo ()
	{
		string adID = ADMOB_APP_IDS["Video"];
		// Each call destroys the previous ad, then builds and loads a new one. Exceptions here are
		// not caught.
		if (videoView != null)
			videoView.Destroy();
		videoView = new InterstitialAd(adID);
		
		// Register for ad events.    
		videoView.OnAdLoaded += HandleVideoLoaded;
		videoView.OnAdFailedToLoad += HandleVideoFailedToLoad;
		videoView.OnAdOpening += HandleVideoOpened;
		
		videoView.LoadAd(new AdRequest.Builder().Build());
	}
	
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		print("HandleFailedToReceiveAd event received with message: " + args.Message);       
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    protected void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    protected void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
	
	public void HandleVideoLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
		// Showing on load makes CreateVideo both fetch and display the ad in one call.
		videoView.Show();
	}
	public void HandleVideoOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	public void HandleVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

}
