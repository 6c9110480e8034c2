// Stand-in for the Google Mobile Ads plug-in's InterstitialAd (GoogleMobileAds.Api): no ad network;
// a load succeeds for any non-empty unit id, and showing logs the unit, opens and closes the ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (loaded)
			{
				if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			}
			else if (OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>
		/// An interstitial shows once; it must be loaded again to show again.
		/// </summary>
		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("Ads: interstitial " + adUnitId + " shown full screen");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
			Debug.Log("Ads: interstitial " + adUnitId + " destroyed");
		}
	}
}
