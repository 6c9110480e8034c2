/*
 * Fetches one game mode's top list: GetTopHighScore builds the request through BuildWWW, which
 * prefixes the server address and passes it through MakeRequestURL, then calls SendData; Data is
 * made empty on its first read.
 */
namespace ALTARIX
{
    public class TopHighScoreController : BaseDataController
    {
        public TKTopHighScore Data
        {
            get
            {
                if (data == null)
                {
                    data = new TKTopHighScore();
                }
                return (TKTopHighScore)data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// GET to SERVER_URL + "getTopHighScoreWithModeID/" + modeID with the query.
        /// </summary>
        public void GetTopHighScore(int modeID, float timeout)
        {
            BuildWWW(APIConsts.GET_TOP_HIGHTSCORE + modeID, timeout);
            SendData();
        }

        public override void BuildWWW(string url, float timeout)
        {
            // requestURL keeps the plain address from before MakeRequestURL rewrites url.
            requestURL = APIConsts.SERVER_URL + url;
            url = MakeRequestURL(requestURL);
            base.BuildWWW(url, timeout);
        }
    }
}
