// Stand-in for the Unity engine (UnityEngine.dll): Debug, Application, SystemInfo, Screen, Input, PlayerPrefs,
// Resources, SceneManager, WWW (real HTTP), Ping (real ICMP).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Writes to standard output; errors start with "Error: ", warnings with "Warning: ".</summary>
	public static class Debug
	{
		static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Error: ", exception); }
	}

	public enum NetworkReachability { ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum AndroidActivityIndicatorStyle { Small = 2 }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>UNITY_PERSISTENT_DATA_PATH when set, else unity3d/DefaultCompany/game under the user's local application data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "DefaultCompany", "game");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		/// <summary>Sets Engine.QuitRequested; Engine.Quit() (OnApplicationQuit, PlayerPrefs saved) then runs at the
		/// end of the frame, or at once when called outside a frame.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
			if (!Engine.inFrame) Engine.Quit();
		}
	}

	public static class SystemInfo
	{
		/// <summary>UNITY_DEVICE_ID when set, else a stable id made from the machine and user names.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Handheld { public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { } }

	public enum KeyCode { Escape = 27 }

	/// <summary>No input device: nothing is ever pressed.</summary>
	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	/// <summary>Kept in memory, loaded lazily from PlayerPrefs.json under Application.persistentDataPath; Save writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> data;
		static string file;
		static Dictionary<string, string[]> Data
		{
			get
			{
				if (data != null) return data;
				file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				data = new Dictionary<string, string[]>();
				try { if (File.Exists(file)) data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) ?? data; }
				catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
				return data;
			}
		}
		internal static void Unload() { data = null; }
		static string Get(string key, string type) { return Data.TryGetValue(key, out var v) && v[0] == type ? v[1] : null; }
		public static void SetInt(string key, int value) { Data[key] = new[] { "int", value.ToString(CultureInfo.InvariantCulture) }; }
		public static void SetFloat(string key, float value) { Data[key] = new[] { "float", value.ToString("R", CultureInfo.InvariantCulture) }; }
		public static void SetString(string key, string value) { Data[key] = new[] { "string", value ?? "" }; }
		public static int GetInt(string key, int defaultValue = 0) { var s = Get(key, "int"); return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { var s = Get(key, "float"); return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
		public static void Save()
		{
			var d = Data;
			try { File.WriteAllText(file, JsonSerializer.Serialize(d)); }
			catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
		}
	}

	/// <summary>Assets the host registers by path, as under a Resources folder (paths compare ignoring case).</summary>
	public static class Resources
	{
		static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();
		static string Norm(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }
		static bool Under(string key, string path) { return path == "" || key.Equals(path, StringComparison.OrdinalIgnoreCase) || key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase); }
		/// <summary>Stand-in host API: registers an asset under a path; a GameObject is marked an asset (prefab).</summary>
		public static void Register(string path, Object asset)
		{
			path = Norm(path);
			assets.RemoveAll(kv => kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase) && kv.Value.GetType() == asset.GetType());
			assets.Add(new KeyValuePair<string, Object>(path, asset));
			if (asset is GameObject) Object.MarkAsAsset(asset);
		}
		internal static void Clear() { assets.Clear(); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>An AudioClip path that is not registered gives a blank clip named after it.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Norm(path);
			foreach (var kv in assets)
				if (kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase) && systemTypeInstance.IsInstanceOfType(kv.Value) && !kv.Value.destroyed) return kv.Value;
			if (systemTypeInstance != typeof(AudioClip)) return null;
			var clip = new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
			assets.Add(new KeyValuePair<string, Object>(path, clip));
			return clip;
		}
		/// <summary>Every asset of the type registered at the path or under "path/...".</summary>
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			path = Norm(path);
			return assets.Where(kv => Under(kv.Key, path) && systemTypeInstance.IsInstanceOfType(kv.Value) && !kv.Value.destroyed).Select(kv => kv.Value).ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	/// <summary>Performs the HTTP request for real (HttpClient, 5 s timeout), synchronously in the constructor: GET, or
	/// POST when a body is given. error is null on success, else the status ("404 Not Found") or the failure's message.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					foreach (var h in headers ?? new Dictionary<string, string>())
					{
						if (req.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) req.Content.Headers.Remove("Content-Type");
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					using (var resp = client.Send(req))
					using (var ms = new MemoryStream())
					{
						resp.Content.ReadAsStream().CopyTo(ms);
						bytes = ms.ToArray();
						if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message; }
		}
	}

	/// <summary>A real ICMP ping (System.Net.NetworkInformation) on a background task; env PING_HOST, when set, replaces
	/// the address asked for. The constructor waits up to a second for the answer; isDone turns true only when a reply
	/// comes, so a ping that gets none is never done.</summary>
	public sealed class Ping
	{
		volatile bool replied;
		public bool isDone { get { return replied; } }
		public Ping(string address)
		{
			string host = Environment.GetEnvironmentVariable("PING_HOST");
			string ip = string.IsNullOrEmpty(host) ? address : host;
			Task task = Task.Run(() =>
			{
				try
				{
					using (var p = new System.Net.NetworkInformation.Ping())
						replied = p.Send(ip, 2000).Status == System.Net.NetworkInformation.IPStatus.Success;
				}
				catch (Exception) { }
			});
			task.Wait(1000);
		}
		public void DestroyPing() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		internal int m_Index;
		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_Name == null ? -1 : m_Index; } }
	}

	/// <summary>Scenes are build functions the host registers. LoadScene takes effect at the end of the frame
	/// (or at the start of the next Engine.Step when asked outside a frame).</summary>
	public static class SceneManager
	{
		sealed class Entry { public string name; public int index; public Action build; }
		static readonly List<Entry> scenes = new List<Entry>();
		static Entry pending, active;

		/// <summary>Stand-in host API: a scene is a function that builds its objects (their Awake runs after it returns).</summary>
		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			scenes.RemoveAll(s => s.name == name || s.index == buildIndex);
			scenes.Add(new Entry { name = name, index = buildIndex, build = build });
		}
		internal static void Clear() { scenes.Clear(); pending = active = null; }
		public static Scene GetActiveScene() { return active == null ? new Scene() : new Scene { m_Name = active.name, m_Index = active.index }; }
		public static void LoadScene(string sceneName) { Ask(scenes.FirstOrDefault(s => s.name == sceneName), sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Ask(scenes.FirstOrDefault(s => s.index == sceneBuildIndex), "#" + sceneBuildIndex); }
		static void Ask(Entry e, string what)
		{
			if (e == null) Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
			else pending = e;
		}

		/// <summary>Destroys the scene's objects (not DontDestroyOnLoad ones, not assets), then builds the new scene.</summary>
		internal static void ApplyPending()
		{
			if (pending == null) return;
			Entry e = pending;
			pending = null;
			foreach (var g in Engine.objects.ToArray())
				if (!g.destroyed && g.transform.m_Parent == null && !g.dontDestroy && !g.IsAssetTree) Engine.DestroyNow(g);
			active = e;
			Engine.Build(e.build);
		}
	}
}
