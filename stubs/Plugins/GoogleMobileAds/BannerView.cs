// Stand-in for the Google Mobile Ads plug-in's BannerView (GoogleMobileAds.Api) and its platform
// client: no ad network; a load succeeds for any non-empty unit id, and showing logs the unit and
// position.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		IBannerClient client;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public BannerView(string adUnitId, AdSize adSize, global::AdPosition position)
		{
			client = new BannerClient();
			client.CreateBannerView(adUnitId, adSize, position);
			client.OnAdLoaded += (s, e) => { if (OnAdLoaded != null) OnAdLoaded(this, e); };
			client.OnAdFailedToLoad += (s, e) => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, e); };
			client.OnAdOpening += (s, e) => { if (OnAdOpening != null) OnAdOpening(this, e); };
			client.OnAdClosed += (s, e) => { if (OnAdClosed != null) OnAdClosed(this, e); };
			client.OnAdLeavingApplication += (s, e) => { if (OnAdLeavingApplication != null) OnAdLeavingApplication(this, e); };
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}

		public void Show()
		{
			client.ShowBannerView();
		}

		public void Hide()
		{
			client.HideBannerView();
		}

		public void Destroy()
		{
			client.DestroyBannerView();
		}
	}

	class BannerClient : IBannerClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		/// <summary>
		/// This stub never raises these three events, unlike the real plug-in, which raises them
		/// when the user taps the banner.
		/// </summary>
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		string adUnitId;
		AdSize adSize;
		global::AdPosition position;
		bool loaded;

		public void CreateBannerView(string adUnitId, AdSize adSize, global::AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.adSize = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			// The outcome events fire synchronously inside LoadAd and the request's contents are
			// ignored, whereas the real plug-in reports the outcome later, once the network
			// answers.
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (loaded)
			{
				if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			}
			else if (OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
		}

		public void ShowBannerView()
		{
			if (loaded)
				Debug.Log("Ads: banner " + adUnitId + " (" + adSize + ") shown at " + position);
		}

		public void HideBannerView()
		{
			Debug.Log("Ads: banner " + adUnitId + " hidden");
		}

		public void DestroyBannerView()
		{
			loaded = false;
			Debug.Log("Ads: banner " + adUnitId + " destroyed");
		}
	}
}
