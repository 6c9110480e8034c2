// Stand-in for the EVP (Edy's Vehicle Physics) plug-in's VehicleCameraController: a chase camera that
// keeps a fixed offset from its target and looks at it.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
		public Vector3 offset = new Vector3(0f, 6f, -12f);

		void LateUpdate()
		{
			if (target == null)
				return;
			transform.position = target.position + offset;
			transform.LookAt(target);
		}
	}
}
