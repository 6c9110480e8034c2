/*
 * Sends one HTTP request at a time through Unity's WWW and reports the outcome through
 * OnDataArrived. A caller runs BuildWWW to store the URL, optional body and headers and a timeout,
 * then SendData. SendData starts two coroutines: ISendData marks the request as REQUESTING and
 * runs SendDataWithTimeOut, while StartCheckTimeOut polls once a second. On success the reply text
 * goes to data.parse, so a subclass must set data before sending. On error or timeout,
 * errorMessage is filled and the status becomes ERROR, and listeners are raised in either case.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ALTARIX
{
    public class BaseDataController : MonoBehaviour
    {
        public delegate void WWWSenderHandler(WWW request);
        public event WWWSenderHandler OnDataArrived;

        public string errorMessage;

        protected string requestURL;

        /// <summary>
        /// Goes to NONE after BuildWWW, to REQUESTING in ISendData, then to DONE or ERROR; the
        /// timeout loop keeps running only while it is REQUESTING.
        /// </summary>
        public RequestStatus mRequestStatus = RequestStatus.NONE;
        protected float timeout;
        protected float startTime;

        private string url;
        private byte[] body;
        private Dictionary<string, string> header;
        private WWW request;
        /// <summary>
        /// Kept so CheckTimeOut can stop this exact SendDataWithTimeOut coroutine.
        /// </summary>
        private IEnumerator sending;

        protected BaseDataStruct data;

        public float Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public string URL
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        public byte[] Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
            }
        }
        public Dictionary<string, string> Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        public virtual void BuildWWW(string url, byte[] body, Dictionary<string, string> header, float timeout)
        {
            this.url = url;
            this.body = body;
            this.header = header;
            this.timeout = timeout;
            this.mRequestStatus = RequestStatus.NONE;
            this.startTime = 0;
            this.request = null;
        }

        public virtual void BuildWWW(string url, float timeout)
        {
            this.url = url;
            this.body = null;
            this.header = null;
            this.timeout = timeout;
            this.mRequestStatus = RequestStatus.NONE;
            this.startTime = 0;
            this.request = null;
        }


        protected IEnumerator SendDataWithTimeOut()
        {
            if (body == null && header == null)
            {
                request = new WWW(url);
            }
            else
            {
                request = new WWW(url, body, header);
            }
            // Only the part before the first '?' is logged, so the query added by MakeRequestURL
            // does not appear in the log.
            Debug.Log("Request: " + url.Split('?')[0]);
            yield return request;

            // A null or empty error means success. The status is set before parsing, and listeners
            // are raised below on either path.
            if (request.error == string.Empty || request.error == null)
            {
                mRequestStatus = RequestStatus.DONE;

                if (request.isDone)
                {
                    // The request is finished and the results are ready to use.
                    Debug.Log("Respone Text: " + request.text);
                    data.parse(request.text);
                }
            }
            else
            {
                Debug.Log(request.error);
                
                mRequestStatus = RequestStatus.ERROR;
                errorMessage = request.error;
            }

            if (OnDataArrived != null)
            {
                OnDataArrived(request);
            }
        }

        protected IEnumerator ISendData()
        {
            startTime = Time.time;
            mRequestStatus = RequestStatus.REQUESTING;
            // StartCoroutine runs a coroutine up to its first yield at once, so REQUESTING is
            // already set before SendData starts the timeout loop.
            yield return StartCoroutine(sending = this.SendDataWithTimeOut());
        }

        public void SendData()
        {
            StartCoroutine(this.ISendData());
            // Must follow the ISendData start: if it ran first, the loop would see NONE and end
            // without ever checking.
            StartCoroutine(this.StartCheckTimeOut());
        }

        public IEnumerator StartCheckTimeOut()
        {
            while (mRequestStatus == RequestStatus.REQUESTING)
            {
                yield return new WaitForSeconds(1);
                CheckTimeOut();
            }
        }

        protected void CheckTimeOut()
        {
            // Checks come about once a second. With timeout 2.5 and startTime 10, the checks near
            // 11 and 12 pass, and the one near 13, with 3 seconds elapsed, times out.
            if (mRequestStatus == RequestStatus.REQUESTING && Time.time - startTime < timeout)
            {
                if (request.isDone)
                {
                    // SendDataWithTimeOut resumes this frame: it sets the status, parses the reply
                    // and then notifies the listeners once.
                }
            }
            else if (mRequestStatus == RequestStatus.REQUESTING && Time.time - startTime >= timeout)
            {
                if (request.isDone)
                {
                    // Left to SendDataWithTimeOut, as above.
                }
                else
                {
                    mRequestStatus = RequestStatus.ERROR;
                    StopCoroutine(sending);
                    errorMessage = "REQUEST IS TIMEOUT";
                    
                    if (OnDataArrived != null)
                    {
                        OnDataArrived(request);
                    }
                }
            }
        }

        /// <summary>
        /// Appends deviceID and refreshToken, each run through Utils.Encrypt with APIConsts.KEY and
        /// IV, so "base" becomes
        /// "base?deviceID=&lt;encrypted&gt;&amp;refreshToken=&lt;encrypted&gt;". A refresh token
        /// must already be loaded.
        /// </summary>
        public string MakeRequestURL(string url)
        {
            string hashedDeviceId = APIConsts.deviceid;
            hashedDeviceId = Utils.Encrypt(hashedDeviceId, APIConsts.KEY, APIConsts.IV);

            string RefreshToken = GameHelper.Instance.AltaRix.refreshToken.Data.Token;
            RefreshToken = Utils.Encrypt(RefreshToken, APIConsts.KEY, APIConsts.IV);

            url = url + "?deviceID=" + hashedDeviceId;
            url = url + "&refreshToken=" + RefreshToken;

            return url;
        }

        public void RaiseEventRequest(WWW www)
        {
            if (OnDataArrived != null) { OnDataArrived(www); }
        }
    }
}
