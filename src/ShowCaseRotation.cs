using UnityEngine;

/// <summary>
/// Turns speed × Rad2Deg degrees a second about direction in world axes; the default 10 gives
/// about 573 degrees per second.
/// </summary>
public class ShowCaseRotation : MonoBehaviour {
	public float speed = 10f;
	public Vector3 direction = Vector3.forward;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate (direction, speed * Mathf.Rad2Deg * Time.deltaTime, Space.World);
	}
}
