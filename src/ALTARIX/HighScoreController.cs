using System.Collections.Generic;

namespace ALTARIX
{
    public class HighScoreController : BaseDataController
    {
        public TKHighScore Data
        {
            get
            {
                if (data == null)
                {
                    data = new TKHighScore();
                }
                return (TKHighScore)data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// Posts the stored user id, the current game mode and its best: the score, or in endless mode the
        /// best time in whole seconds. The reply holds the server's best for that mode.
        /// </summary>
        public void UpdateHighScore(float timeout)
        {
            Data.UserID = APIConsts.userid;
            Data.ModeID = APIConsts.gameMode;
            Data.Score = APIConsts.gameMode == (int)APIConsts.GameMode.ENDLESS ? (int)APIConsts.highTime : APIConsts.highScore;
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("datatype", "json");
            header.Add("contenttype", "application/json");
            byte[] body = System.Text.Encoding.UTF8.GetBytes(Data.build().ToString());
            BuildWWW(APIConsts.UPDATE_HIGH_SCORE, body, header, timeout);
            SendData();
        }

        public override void BuildWWW(string url, byte[] data, Dictionary<string, string> headers, float timeout)
        {
            requestURL = APIConsts.SERVER_URL + url;
            url = MakeRequestURL(requestURL);
            base.BuildWWW(url, data, headers, timeout);
        }
    }
}
