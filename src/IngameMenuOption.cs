using UnityEngine;

public class IngameMenuOption : MenuOption {

	// Use this for initialization
	void Start () {
        // Start only runs the shared base setup; options add nothing of their own.
        base.Initialize();
	}
}
