// Stand-in for the Soomla core plug-in (namespace Soomla): its logging helper and the rewards that
// social actions can give.
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message)
		{
			Debug.Log(tag + ": " + message);
		}
	}

	public abstract class Reward
	{
		public string ID;

		protected Reward(string id, string name)
		{
			ID = id;
		}

		public void Give()
		{
			SoomlaUtils.LogDebug("Soomla Reward", "given " + ID);
		}
	}

	public class BadgeReward : Reward
	{
		public BadgeReward(string id, string name) : base(id, name) { }
	}
}
