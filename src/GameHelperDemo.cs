using UnityEngine;

/// <summary>
/// Demo component whose Start and Update are empty.
/// </summary>
public class GameHelperDemo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
