// Stand-in for the EVP (Edy's Vehicle Physics) plug-in's VehicleController: no wheel physics, it moves
// its transform forward at a speed that throttle and drive force build up (higher cap under nitro),
// brakes while the brake is held, stops when dead, and slides sideways into the lane it is told.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float throttleInput;
		// Written by the input's wheel coroutines only; lane changes do the steering here.
		public float steerInput;
		public float maxDriveForce = 2500f;
		public float mass = 250f;
		public float brakeForce = 5000f;
		public float maxSpeed = 30f;
		public float nitroSpeedFactor = 2f;
		// Lanes lie side by side along world x, lane (laneCount - 1) / 2 centred on x = 0.
		public int laneCount = 3;
		public float laneWidth = 3f;
		public float laneChangeSpeed = 12f;
		public int currentlane = 1;
		[HideInInspector] public bool IsNitroRun;
		[HideInInspector] public bool IsDeath;
		[HideInInspector] public bool IsBrakePress;
		[HideInInspector] public bool IsBrakeRelease;
		[HideInInspector] public float speed;

		void Update()
		{
			float dt = Time.deltaTime;
			if (IsBrakeRelease)
			{
				IsBrakePress = false;
				IsBrakeRelease = false;
			}
			if (IsDeath)
			{
				speed = 0f;
				return;
			}
			if (IsBrakePress)
				speed = Mathf.MoveTowards(speed, 0f, brakeForce / mass * dt);
			else
				speed = Mathf.MoveTowards(speed, maxSpeed * (IsNitroRun ? nitroSpeedFactor : 1f) * throttleInput, maxDriveForce / mass * dt);
			Vector3 p = transform.position + transform.forward * speed * dt;
			p.x = Mathf.MoveTowards(p.x, LaneX(currentlane), laneChangeSpeed * dt);
			transform.position = p;
		}

		float LaneX(int lane)
		{
			return (lane - (laneCount - 1) * 0.5f) * laneWidth;
		}

		public void ChangeLaneLeft()
		{
			if (!IsDeath && currentlane > 0)
				currentlane--;
		}

		public void ChangeLaneRight()
		{
			if (!IsDeath && currentlane < laneCount - 1)
				currentlane++;
		}

		/// <summary>
		/// Stands the vehicle upright at rest where it is, in the lane nearest to it, alive and
		/// off the brake.
		/// </summary>
		public void Reset()
		{
			speed = 0f;
			steerInput = 0f;
			IsDeath = IsBrakePress = IsBrakeRelease = false;
			transform.localRotation = Quaternion.identity;
			currentlane = Mathf.Clamp(Mathf.RoundToInt(transform.position.x / laneWidth + (laneCount - 1) * 0.5f), 0, laneCount - 1);
		}
	}
}
