namespace ALTARIX
{
	/// <summary>
	/// One best score of a user in one game mode. In endless mode Score holds whole seconds.
	/// </summary>
	public class TKHighScore : BaseDataStruct
	{
		public int UserID;
		public int ModeID;
		public int Score;

		public override JSONObject build()
		{
			JSONObject obj = JSONObject.Create();
			obj.AddField("UserID", UserID);
			obj.AddField("ModeID", ModeID);
			obj.AddField("Score", Score);
			return obj;
		}

		public override void parse(JSONObject obj)
		{
			obj.GetField(ref UserID, "UserID");
			obj.GetField(ref ModeID, "ModeID");
			obj.GetField(ref Score, "Score");
		}

		public override void parse(string strData)
		{
			parse(new JSONObject(strData));
		}
	}
}
