/*
 * Requests game configuration from the server. GetCurrentVersion sends a URL-only request for the
 * platform's game info, and GetInitData posts a JSON body built by TKGameConfig. Both BuildWWW
 * overrides prefix APIConsts.SERVER_URL, keep that in requestURL, add the query from
 * MakeRequestURL and hand the result to the base, so replies land in Data through the base parse
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace ALTARIX
{
    public class GameConfigController : BaseDataController
    {
        public TKGameConfig Data
        {
            get
            {
                if (data == null)
                {
                    data = new TKGameConfig();
                }
                return (TKGameConfig)data;
            }
            set
            {
                data = value;
            }
        }
        
        /// <summary>
        /// Set in Start; a request made before Start sends PlatformID 0 and a null GameName.
        /// </summary>
        private int PlatformID;
        private string GameName;

        void Start()
        {
            data = new TKGameConfig();
            PlatformID = (int)CONSTS.PlatformId.iPhone;
            GameName = APIConsts.PRODUCT_NAME;
        }

        public void GetCurrentVersion(float timeout)
        {
            BuildWWW(
                APIConsts.GET_GAME_INFO + "/" + PlatformID.ToString(),
                timeout);
            SendData();
        }

        public void GetInitData(float timeout)
        {
            JSONObject jsonInitData = Data.buildForGetInitData(
                GameName,
                PlatformID.ToString(),
                APIConsts.deviceid);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("datatype", "json");
            header.Add("contenttype", "application/json");
            // The body is the init JSON encoded as UTF-8.
            byte[] body = System.Text.Encoding.UTF8.GetBytes(jsonInitData.ToString());
            BuildWWW(APIConsts.GET_INIT_DATA, body, header, timeout);
            SendData();
        }

        public override void BuildWWW(string url, float timeout)
        {
            // For url "x", requestURL becomes SERVER_URL + "x", and the value sent also carries
            // the deviceID and refreshToken query.
            requestURL = APIConsts.SERVER_URL + url;
            url = MakeRequestURL(requestURL);
            base.BuildWWW(url, timeout);
        }

        public override void BuildWWW(string url, byte[] data, Dictionary<string, string> headers, float timeout)
        {
            requestURL = APIConsts.SERVER_URL + url;
            url = MakeRequestURL(requestURL);
            base.BuildWWW(url, data, headers, timeout);
        }
    }
}
