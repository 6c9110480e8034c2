using UnityEngine;

/// <summary>
/// Each frame turns speed × Rad2Deg degrees about direction in world axes; the default 10 gives
/// about 573 degrees per frame.
/// </summary>
public class ShowCaseRotation : MonoBehaviour {
	public float speed = 10f;
	public Vector3 direction = Vector3.forward;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate (direction, speed * Mathf.Rad2Deg, Space.World);
	}
}
