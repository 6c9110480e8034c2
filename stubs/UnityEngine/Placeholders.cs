// Stand-in for the Unity engine (UnityEngine.dll): blank placeholders for what has no renderer or sound device here
// (assets, renderers, particles, audio, text meshes). They only keep the state callers set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
	}
	public class Texture : Object { public int width, height; }
	public class Sprite : Object { public Texture texture; }
	public class Mesh : Object { public Bounds bounds = new Bounds(Vector3.zero, Vector3.one); }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material((Shader)null) { name = "Default-Material" }); } set { sharedMaterial = value; } }
		Bounds? m_LocalBounds;
		/// <summary>Local box the renderer covers: as set, else the mesh's bounds, else a unit cube.</summary>
		public Bounds localBounds
		{
			get { var mf = GetComponent<MeshFilter>(); Mesh m = mf != null ? mf.sharedMesh ?? mf.mesh : null; return m_LocalBounds ?? (m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one)); }
			set { m_LocalBounds = value; }
		}
		public Bounds bounds { get { return Physics.WorldBox(transform, localBounds); } }
		/// <summary>Whether any running camera's view frustum holds the bounds.</summary>
		public bool isVisible { get { return enabled && gameObject.live && Camera.all.Any(c => GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(c), bounds)); } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true;
		public float duration = 5f, startLifetime = 5f;
		bool playing;
		float playStart;
		/// <summary>From Play (or Emit) until Stop, or until duration + startLifetime when not looping.</summary>
		public bool isPlaying { get { return playing && (loop || Time.time - playStart <= duration + startLifetime); } }
		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play(bool withChildren = true) { foreach (var s in Systems(withChildren)) { s.playing = true; s.playStart = Time.time; } }
		public void Stop(bool withChildren = true) { foreach (var s in Systems(withChildren)) s.playing = false; }
		public void Emit(int count) { if (!isPlaying) Play(false); }
		internal override void OnLive(bool live) { if (live && playOnAwake) Play(false); }
	}

	/// <summary>The legacy particle emitter.</summary>
	[RequireComponent(typeof(ParticleRenderer))]
	public class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true;
		public int particleCount { get; private set; }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}

	public class AudioClip : Object { public float length; }

	/// <summary>Records what is asked of it; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, maxDistance = 500f;
		public bool mute, loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { lastOneShot = clip; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			var s = g.AddComponent<AudioSource>();
			s.clip = clip; s.volume = volume; s.Play();
			Object.Destroy(g, clip != null ? clip.length : 0f);
		}
		internal override void OnLive(bool live) { if (live && playOnAwake && clip != null && enabled) Play(); else if (!live) Stop(); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public static class RenderSettings { public static Material skybox { get; set; } }
}
