// Stand-in for the Soomla Profile plug-in (Soomla.Profile): sign-in to a social provider and posting
// to it, with no network: login always succeeds, and posts are logged instead of sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK
	}

	public enum SocialActionType
	{
		UPDATE_STATUS,
		UPDATE_STORY,
		UPLOAD_IMAGE
	}

	public class UserProfile
	{
	}

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate { };
		public static Action<UserProfile, bool, string> OnLoginFinished = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionStarted = delegate { };
		public static Action<Provider, string> OnInviteStarted = delegate { };
		public static Action<Provider, string, List<string>, string> OnInviteFinished = delegate { };
		public static Action<Provider, string, string> OnInviteFailed = delegate { };
		public static Action<Provider, string> OnInviteCancelled = delegate { };
	}

	public static class SoomlaProfile
	{
		static HashSet<Provider> loggedIn = new HashSet<Provider>();

		public static void Initialize()
		{
			ProfileEvents.OnSoomlaProfileInitialized();
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return loggedIn.Contains(provider);
		}

		public static void Login(Provider provider, string payload)
		{
			loggedIn.Add(provider);
			Debug.Log("SoomlaProfile: logged in to " + provider);
			ProfileEvents.OnLoginFinished(new UserProfile(), false, payload);
		}

		public static void Logout(Provider provider)
		{
			loggedIn.Remove(provider);
			Debug.Log("SoomlaProfile: logged out of " + provider);
		}

		public static void UpdateStatus(Provider provider, string status, string payload, Reward reward, bool showConfirmation)
		{
			Post(provider, SocialActionType.UPDATE_STATUS, payload, "status \"" + status + "\"");
			// The reward is given at once and showConfirmation is ignored, whereas the real
			// plug-in gives it only after the post succeeds.
			if (reward != null)
				reward.Give();
		}

		public static void UpdateStoryDialog(Provider provider, string name, string caption, string description, string link, string picture, string payload)
		{
			Post(provider, SocialActionType.UPDATE_STORY, payload, "story \"" + name + "\" / \"" + caption + "\" / \"" + description + "\" link " + link + " picture " + picture);
		}

		public static void UploadCurrentScreenShot(MonoBehaviour mb, Provider provider, string title, string message)
		{
			Post(provider, SocialActionType.UPLOAD_IMAGE, string.Empty, "screenshot \"" + title + "\": " + message);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle)
		{
			ProfileEvents.OnInviteStarted(provider, string.Empty);
			Debug.Log("SoomlaProfile: would post to " + provider + ": invite \"" + dialogTitle + "\": " + inviteMessage);
			ProfileEvents.OnInviteFinished(provider, "invite", new List<string>(), string.Empty);
		}

		static void Post(Provider provider, SocialActionType type, string payload, string what)
		{
			// Only the started event is raised here, whereas the real plug-in follows it with a
			// finished, failed or cancelled event.
			ProfileEvents.OnSocialActionStarted(provider, type, payload);
			Debug.Log("SoomlaProfile: would post to " + provider + ": " + what);
		}
	}
}
