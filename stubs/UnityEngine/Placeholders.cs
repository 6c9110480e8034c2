// Stand-in for the Unity engine (UnityEngine.dll): blank placeholders for what has no renderer or sound device here
// (assets, renderers, particles, audio, text meshes). They only keep the state callers set.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public override string ToString() { return text; }
	}

	public class Shader : Object { }
	public class Material : Object
	{
		public Material(Shader shader) { }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material;
		Bounds? m_LocalBounds;
		/// <summary>Local box the renderer covers: as set, else a unit cube.</summary>
		public Bounds localBounds
		{
			get { return m_LocalBounds ?? new Bounds(Vector3.zero, Vector3.one); }
			set { m_LocalBounds = value; }
		}
		public Bounds bounds { get { return Physics.WorldBox(transform, localBounds); } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	/// <summary>The legacy particle emitter.</summary>
	[RequireComponent(typeof(ParticleRenderer))]
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit(int count) { }
	}

	public class AudioClip : Object { public float length; }

	/// <summary>No sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, maxDistance = 500f;
		public bool mute, loop;
		public void Play() { }
		public void Stop() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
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
