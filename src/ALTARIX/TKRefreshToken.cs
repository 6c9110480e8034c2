namespace ALTARIX
{
	/// <summary>
	/// Token is empty until the first getRefreshToken reply, so MakeRequestURL can always encrypt it.
	/// </summary>
	public class TKRefreshToken : BaseDataStruct
	{
		public string Token = string.Empty;

		public override void parse(JSONObject obj)
		{
			obj.GetField(ref Token, "Token");
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}
	}
}
