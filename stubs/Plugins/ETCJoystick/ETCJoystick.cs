// Stand-in for the Easy Touch Controls (ETC) plug-in's joystick: only the two axis values, which
// the touch handling (here the host or a test) sets, from -1 to 1.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
	[System.Serializable]
	public class Axis
	{
		public float axisValue;
	}

	public Axis axisX = new Axis();
	public Axis axisY = new Axis();
}
