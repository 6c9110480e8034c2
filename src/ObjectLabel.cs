using UnityEngine;

// A GUI text component that automatically changes position depending on where a
// targeted object is.

// Attach this script to a child of the game object you wish to show the label for. The label follows its parent.

[RequireComponent (typeof (GUIText))]
public class ObjectLabel : MonoBehaviour
{
	/// <summary>
	/// Fonts are sized for a 600-pixel-high screen; on a 1200-pixel screen a size of 20 becomes 40.
	/// </summary>
	private static float SCREEN_HEIGHT_SIMULATE = 600f; 
	// The target Transform object, taken from the parent on start.
	private Transform target;
	
	// An optional offset from our target's position.
	public Vector3 offset = Vector3.zero;
	
	public bool clampToScreen = false;
	
	public float clampBorderSize = 0.05f;
	
	public bool useMainCamera = true;
	
	// Need to specify the camera to use in the Inspector if it's other than the Main Camera.
	// If you add the script via code, just set cameraToUse to the desired camera.
	public Camera cameraToUse;
	
	// Privates
	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;
	private bool IsUpdated;
	private GUIText mText;
	private string currentText = "";

	public bool IsUpdateParentPosision;
  private bool IsNeedChangeText;
	
	// Use this for initialization
	void Start(){
		thisTransform = transform;
		
		if (useMainCamera) {
			cam = Camera.main;
		}
		else {
			cam = cameraToUse;
		}

		camTransform = cam.transform;
		float ratio_height = Screen.height/ SCREEN_HEIGHT_SIMULATE;
		mText = transform.gameObject.GetComponent<GUIText>();
		int fontSize = mText.fontSize;
		mText.fontSize = (int)(ratio_height * fontSize);

		target = transform.parent;
	}

	/// <summary>
	/// Text set before Start finds the GUIText is stored in currentText and applied on the next
	/// Update.
	/// </summary>
	public void SetText(string mess) {
		if(mText!= null) {
			mText.text = mess;
      IsNeedChangeText = false;
    }else{
      IsNeedChangeText = true;
    }
    
		currentText = mess;
	}
  
	public string Text {
		get{ return mText == null ? string.Empty : mText.text;}
		set {
			if(mText!= null) {
				mText.text = value;
        IsNeedChangeText = false;
      }else {
        IsNeedChangeText = true;
      }
			currentText = value;
		}
	}

	public Color Color {
		// The getter needs mText, which Start assigns; the setter ignores calls made before that.
		get { return mText.color;}
		set {
			if(mText != null)
				mText.color = value;
		}
	}
	
	// Update is called once per frame
	void Update(){
		if(!IsUpdated || IsUpdateParentPosision) {
			// GUIText is placed in viewport coordinates. The position is computed once, unless
			// IsUpdateParentPosision keeps it following the parent.
			thisTransform.position = cam.WorldToViewportPoint(target.position + offset + new Vector3(0f,0f,0.01f));
			IsUpdated = true;
		}
    if(IsNeedChangeText) {
      SetText(currentText);
    }
	}
}
