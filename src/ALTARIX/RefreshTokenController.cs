/*
 * Requests a refresh token: GetRefreshToken has the overridden BuildWWW join SERVER_URL with the
 * token path and pass it through MakeRequestURL before SendData sends it.
 */
namespace ALTARIX
{
    public class RefreshTokenController : BaseDataController
    {
        public TKRefreshToken Data
        {
            get
            {
                // Data never reads as null: the first read puts an empty TKRefreshToken into the
                // base class's data field.
                if (data == null)
                {
                    data = new TKRefreshToken();
                }
                return (TKRefreshToken)data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// GET to SERVER_URL + GET_REFRESH_TOKEN with the query; the reply replaces Data.Token.
        /// </summary>
        public void GetRefreshToken(float timeout)
        {
            BuildWWW(APIConsts.GET_REFRESH_TOKEN, timeout);
            SendData();
        }

        public override void BuildWWW(string url, float timeout)
        {
            // requestURL keeps the plain full path, while the url sent is the one MakeRequestURL
            // derives from it.
            requestURL = APIConsts.SERVER_URL + url;
            url = MakeRequestURL(requestURL);
            base.BuildWWW(url, timeout);
        }
    }
}
