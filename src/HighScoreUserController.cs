using UnityEngine;
using UnityEngine.UI;

public class HighScoreUserController : MonoBehaviour {
	public Text Name;
	public Text score;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	public void UpdateText(string name, int score){
		Debug.Log (name + " score:" + score);
		Name.text = name;
		// In endless mode the score holds a time, so it is shown formatted with an "(s)" suffix.
		if (APIConsts.gameMode == (int)APIConsts.GameMode.ENDLESS) {
			this.score.text = Utils.ConvertTimeFormat(score) + "(s)";
		}else{
			this.score.text = score + string.Empty;
		}
	}
}
