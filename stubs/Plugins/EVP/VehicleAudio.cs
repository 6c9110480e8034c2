// Stand-in for the EVP (Edy's Vehicle Physics) plug-in's VehicleAudio: loops the engine sound on
// engine.audioSource (added when none is set) with its pitch rising with the vehicle's speed.
using UnityEngine;

namespace EVP
{
	public class VehicleAudio : MonoBehaviour
	{
		[System.Serializable]
		public class Engine
		{
			public AudioSource audioSource;
			public float basePitch = 1f;
		}

		public Engine engine = new Engine();
		VehicleController vehicle;

		void Start()
		{
			vehicle = GetComponent<VehicleController>();
			if (engine.audioSource == null)
				engine.audioSource = gameObject.AddComponent<AudioSource>();
			engine.audioSource.loop = true;
			engine.audioSource.Play();
		}

		void Update()
		{
			if (vehicle != null)
				engine.audioSource.pitch = engine.basePitch + vehicle.speed / vehicle.maxSpeed;
		}
	}
}
