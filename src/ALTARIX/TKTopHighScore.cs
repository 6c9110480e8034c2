using System.Collections.Generic;

namespace ALTARIX
{
	/// <summary>
	/// The top list of one game mode, best first, as the server sends it under "users".
	/// </summary>
	public class TKTopHighScore : BaseDataStruct
	{
		private List<TKUserInfo> userInfos = new List<TKUserInfo>();

		public TKUserInfo[] GetUserInfos
		{
			get { return userInfos.ToArray(); }
		}

		public override void parse(JSONObject obj)
		{
			Clear();
			JSONObject users = obj.GetField("users");
			if (users == null)
				return;
			foreach (JSONObject item in users.list)
			{
				TKUserInfo user = new TKUserInfo();
				user.parse(item);
				userInfos.Add(user);
			}
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}

		public override void Clear()
		{
			userInfos.Clear();
		}
	}
}
