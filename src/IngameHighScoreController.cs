using UnityEngine;

public class IngameHighScoreController : MenuHighScoreController {

	// Use this for initialization
	void Start () {
        // Start runs the shared base setup first, then loads the score data.
        base.Initialize();
        InitData();
	}
}
