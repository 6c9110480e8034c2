namespace ALTARIX
{
	/// <summary>
	/// GameVersion stays 0 until a getinitdata or getgameinfo reply, so without the server no update
	/// is announced.
	/// </summary>
	public class TKGameConfig : BaseDataStruct
	{
		public int GameVersion;

		public JSONObject buildForGetInitData(string gameName, string platformId, string deviceId)
		{
			JSONObject obj = JSONObject.Create();
			obj.AddField("GameName", gameName);
			obj.AddField("PlatformID", platformId);
			obj.AddField("DeviceID", deviceId);
			return obj;
		}

		public override void parse(JSONObject obj)
		{
			obj.GetField(ref GameVersion, "GameVersion");
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}
	}
}
