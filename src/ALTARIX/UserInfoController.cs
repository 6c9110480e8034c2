using System.Collections.Generic;

namespace ALTARIX
{
    public class UserInfoController : BaseDataController
    {
        public TKUserInfo Data
        {
            get
            {
                if (data == null)
                {
                    // The saved user, so a registered user is known again at start.
                    data = new TKUserInfo(APIConsts.deviceid, APIConsts.userName);
                    ((TKUserInfo)data).ID = APIConsts.userid;
                }
                return (TKUserInfo)data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// Posts the device ID and name that Data holds; the reply fills Data.ID and Data.UserName.
        /// </summary>
        public void CreateUser(float timeout)
        {
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("datatype", "json");
            header.Add("contenttype", "application/json");
            byte[] body = System.Text.Encoding.UTF8.GetBytes(Data.build().ToString());
            BuildWWW(APIConsts.CREATE_USER, body, header, timeout);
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
