// Stand-in for the EVP (Edy's Vehicle Physics) plug-in's VehicleAudio: loops the engine sound on
// engine.audioSource (added when none is set).
using UnityEngine;

namespace EVP
{
	public class VehicleAudio : MonoBehaviour
	{
		[System.Serializable]
		public class Engine
		{
			public AudioSource audioSource;
		}

		public Engine engine = new Engine();

		void Start()
		{
			if (engine.audioSource == null)
				engine.audioSource = gameObject.AddComponent<AudioSource>();
			engine.audioSource.loop = true;
			engine.audioSource.Play();
		}
	}
}
