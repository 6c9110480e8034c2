using UnityEngine;

public class IngameMenuMapInfo : MenuMapInfo 
{
    // Use this for initialization
    void Start () {
        // Start only runs the shared base setup; map info adds nothing of its own.
        base.Initialize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
