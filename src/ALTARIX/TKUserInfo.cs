/*
 * Carries one player between game and server: build sends only the device ID and name, while parse
 * reads back the ID, name, device ID and any nested best scores, each as a TKHighScore.
 */
using System.Collections.Generic;

namespace ALTARIX
{
	/// <summary>
	/// ID stays 0 until the server names the user. highScores is filled only by the top list.
	/// </summary>
	public class TKUserInfo : BaseDataStruct
	{
		public int ID;
		public string UserName = string.Empty;
		public string DeviceID = string.Empty;
		public List<TKHighScore> highScores = new List<TKHighScore>();

		public TKUserInfo()
		{
		}

		/// <summary>
		/// Sets only device ID and name, so ID keeps its 0 until a reply is parsed.
		/// </summary>
		public TKUserInfo(string deviceID, string username)
		{
			DeviceID = deviceID;
			UserName = username;
		}

		/// <summary>
		/// ID and highScores stay out of the request body.
		/// </summary>
		public override JSONObject build()
		{
			JSONObject obj = JSONObject.Create();
			obj.AddField("DeviceID", DeviceID);
			obj.AddField("UserName", UserName);
			return obj;
		}

		public override void parse(JSONObject obj)
		{
			obj.GetField(ref ID, "ID");
			obj.GetField(ref UserName, "UserName");
			obj.GetField(ref DeviceID, "DeviceID");
			// A reply without "highScores" keeps the current list; one with it replaces the whole
			// list, so parsing the same reply twice adds no duplicates.
			JSONObject scores = obj.GetField("highScores");
			if (scores != null)
			{
				highScores.Clear();
				foreach (JSONObject item in scores.list)
				{
					TKHighScore score = new TKHighScore();
					score.parse(item);
					highScores.Add(score);
				}
			}
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}
	}
}
