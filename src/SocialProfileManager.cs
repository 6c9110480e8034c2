/*
 * Connects the game to the Soomla Profile plugin for Facebook sharing, login and invites. Start
 * registers the event handlers, then initializes the plugin; isInit becomes true only in the
 * initialization callback. Screenshot upload and story sharing do nothing until then, and they log
 * in first when needed. Logging in with the fbStory payload makes OnLoginFinished continue into
 * UpdateStory. OnDestroy removes the same handlers that RegisterEvent adds.
 */
using UnityEngine;
using Soomla.Profile;
using Soomla;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;

public class SocialProfileManager : MonoBehaviour {
	private Provider targetProvider = Provider.FACEBOOK;
	/// <summary>
	/// Used only by UpdateStatus.
	/// </summary>
	private Reward  reward = new BadgeReward("example_reward", "Example Social Reward");
	public	bool	isInit;
	/// <summary>
	/// Payload passed to Login and compared in OnLoginFinished to tell a story login from other
	/// logins.
	/// </summary>
	private string fbStory = "FbStory";
	
	void Start () {			
		// Handlers go on before Initialize, so the initialization event reaches
		// OnInitializedFinish.
		RegisterEvent();
		SoomlaProfile.Initialize();
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
	}
	
	private void RegisterEvent()
	{
		ProfileEvents.OnSoomlaProfileInitialized += OnInitializedFinish;
		ProfileEvents.OnLoginFinished += OnLoginFinished;
		ProfileEvents.OnSocialActionStarted += OnSocialActionStarted;
		// Invite events
		ProfileEvents.OnInviteStarted   += _pushEventInviteStarted;
        ProfileEvents.OnInviteFinished  += _pushEventInviteFinished;
        ProfileEvents.OnInviteFailed    += _pushEventInviteFailed;
        ProfileEvents.OnInviteCancelled += _pushEventInviteCancelled;
        
	}
	
	void OnDestroy()
	{
		ProfileEvents.OnSoomlaProfileInitialized -= OnInitializedFinish;
		ProfileEvents.OnLoginFinished -= OnLoginFinished;
		ProfileEvents.OnSocialActionStarted -= OnSocialActionStarted;
		ProfileEvents.OnInviteStarted   -= _pushEventInviteStarted;
		ProfileEvents.OnInviteFinished  -= _pushEventInviteFinished;
		ProfileEvents.OnInviteFailed    -= _pushEventInviteFailed;
		ProfileEvents.OnInviteCancelled -= _pushEventInviteCancelled;
	}
	
	void OnInitializedFinish()
    {
        SoomlaUtils.LogDebug("Soomla Init", "SoomlaProfile Initialized !");
		isInit	=	true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private static string ScreenShotName(int width, int height)
    {
        // Gives, for a 640 by 1136 capture, "<persistentDataPath>/screen_640x1136_<timestamp>.png"
        // with the current local time.
        return string.Format("{0}/screen_{1}x{2}_{3}.png",
                             Application.persistentDataPath, 
                             width, height, 
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    private float timesW(float f)
    {
        // Scales a value from a 640-wide layout: 320 on a 1080-pixel-wide screen gives 540.
        return (float)(f / 640.0) * Screen.width;
    }

    private float timesH(float f)
    {
        // Same scaling against 1136 in height: 568 on a 1920-pixel-high screen gives 960.
        return (float)(f / 1136.0) * Screen.height;
    }
	
	public void UploadScreenShoot() {
		if (!isInit)
			return;
		if (SoomlaProfile.IsLoggedIn(targetProvider)) {
			IngameMenuManager.Instance.messageText.text += "Uploading, ";
			SoomlaProfile.UploadCurrentScreenShot(this, targetProvider, "Awesome Hero Twist HighScore!", 
                "Awesome Hero Twist HighScore!");
		} else {
			// The login carries fbStory, so after it succeeds OnLoginFinished runs UpdateStory,
			// not this upload.
			SoomlaProfile.Login(targetProvider,fbStory);
		}
	}
	
	public	void	UpdateStory () {
		Debug.LogError ("Begin Update Story");
		if (!isInit)
		{
			Debug.LogError ("Update Story Error, Not Init");
			return;
		}
		string name = "Heavy Weapon II";
		string caption = "SyviVo";
		// Built from the high score at call time, so a story shared after a login uses the score
		// at that moment.
		string description =  "I got " + APIConsts.highScore + " score. So excited!!!";
		string imageURL = APIConsts.SHARE_PICTURE_URL;
       
		string url = string.Empty;
		url = APIConsts.ANDROID_RATE_LINK;

		if (SoomlaProfile.IsLoggedIn(targetProvider)) {
			SoomlaProfile.UpdateStoryDialog(targetProvider, name, caption, description, url, imageURL, fbStory);
		} else {
			SoomlaProfile.Login(targetProvider, fbStory);
		}
		Debug.LogError ("end Update Story");
	}
	
	public void UpdateStatus() {
		// Unlike the sharing methods, this does not check isInit.
		SoomlaProfile.UpdateStatus(targetProvider,"I LOVE SOOMLA ! http://www.soom.la",null,reward,false);
	}
	
	public void Loggin() {
		// An empty payload never equals fbStory, so this login triggers no follow-up story.
		SoomlaProfile.Login(targetProvider, string.Empty);
	}
	
	public void Logout () {
		SoomlaProfile.Logout(targetProvider);
	}
	
	public void InviteFriend() {
		SoomlaProfile.Invite(targetProvider,"Invite you to play game","Hero Twist");
	}
 
    void OnLoginFinished(UserProfile profile, bool autoLogin, string message)
    {
		if (message == fbStory)
		{
			UpdateStory();
		}
    }
    
    private void OnSocialActionStarted(Provider provider, SocialActionType type, string mes) {
    }

    private void _pushEventInviteStarted(Provider provider, string payload)
    {

    }

    private void _pushEventInviteFinished(Provider provider, string requestId, List<string> invitedIds, string payload)
    {

    }

    private void _pushEventInviteFailed(Provider provider, string message, string payload)
    {
    }

    private void _pushEventInviteCancelled(Provider provider, string payload)
    {
    }
}
