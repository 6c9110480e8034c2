namespace ALTARIX
{
	public class AdsController : BaseDataController {
		private int PlatformID = (int) CONSTS.PlatformId.iPhone;

		public TKAdsConfig Data {	
			get
			{
				if(data == null)
				{
					data = new TKAdsConfig();
				}
				return (TKAdsConfig) data;
			}
			set { data = value;}
		}

		public AdsController()
		{
		}

		void Start () {
			#if UNITY_WP8
				PlatformID = (int) CONSTS.PlatformId.WindowsPhone;
			#elif UNITY_ANDROID
				PlatformID = (int) CONSTS.PlatformId.Android;
			#else
				PlatformID = (int) CONSTS.PlatformId.iPhone;
			#endif
			requestURL = APIConsts.SERVER_URL + APIConsts.GET_ADS_CONFIG + "/" + PlatformID;
			data = new TKAdsConfig();
		}
		
		public override void BuildWWW(string url, float timeout)
		{
			requestURL = APIConsts.SERVER_URL + url;
			url = MakeRequestURL(requestURL);
			base.BuildWWW(url, timeout);
		}

		public void GetAdsConfig(float timeout) {
			BuildWWW (APIConsts.GET_ADS_CONFIG + "/" + PlatformID, timeout);
			SendData ();
		}

		void Update () {
		}
	}
}
