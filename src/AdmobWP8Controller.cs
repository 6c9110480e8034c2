/*
 * Windows Phone 8 Admob controller: Init stores the banner and full-screen unit ids under fixed
 * keys, and the banner methods log any exception's message; caching a full-screen ad just calls
 * CreateFullScreen.
 */
using UnityEngine;

public class AdmobWP8Controller : BaseAdmobController {
	public AdmobWP8Controller ()
	{
	}

	void Start() {
		// Deactivates its own GameObject on the first frame, so it stays inactive until something
		// reactivates it.
		gameObject.SetActive (false);
	}

	public override void Init() {
		ADMOB_APP_IDS["Banner"] = "ca-app-pub-0000000000000000/0000000000";
		ADMOB_APP_IDS ["FullScreen"] = "ca-app-pub-0000000000000000/1111111111";
	}
	public override void CreateBanner(AdPosition pos, int w, int h) {
		try {
		} catch (System.Exception e) {
			UnityEngine.Debug.Log (e.Message);
		}
	}
	
	public override void ShowBanner(AdPosition pos, int w, int h) {
		try {
		} catch (System.Exception e) {
			UnityEngine.Debug.Log (e.Message);
		}
	}
	
	public override void HideBanner() {
	}
	
	protected void CreateFullScreen() {
	}
	
	public override void ShowFullScreen() {
	}
	
	public override void HideFullScreen() {
	}
	
	public override void CacheFullScreen() {
		CreateFullScreen ();
	}
}
