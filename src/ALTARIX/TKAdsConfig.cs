namespace ALTARIX
{
	/// <summary>
	/// The ad unit ids from getadsconfig. Both stay empty until the server sends them, and AdsManager
	/// keeps its own keys while BannerID is empty.
	/// </summary>
	public class TKAdsConfig : BaseDataStruct
	{
		public string BannerID = string.Empty;
		public string FullscreenID = string.Empty;

		public override void parse(JSONObject obj)
		{
			obj.GetField(ref BannerID, "BannerID");
			obj.GetField(ref FullscreenID, "FullscreenID");
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}
	}
}
