// The host does the engine's part that Unity did: it hands over the project settings, registers the
// scenes and prefabs, loads the first scene and then runs frames and passes on taps, one typed
// command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	static GameServer.Server server;

	/// <summary>
	/// Starts over: points the game at the server (starting one on 127.0.0.1 when serverUrl is
	/// null), hands over layers and tags, registers scenes and prefabs and loads the Loading scene.
	/// </summary>
	public static void Start(string serverUrl)
	{
		Engine.Reset();
		if (serverUrl == null)
		{
			if (server == null)
			{
				server = new GameServer.Server();
				server.Start();
			}
			serverUrl = server.Url;
		}
		APIConsts.SERVER_URL = serverUrl.TrimEnd('/') + "/api/";
		if (Environment.GetEnvironmentVariable("PING_HOST") == null)
			Environment.SetEnvironmentVariable("PING_HOST", "127.0.0.1");
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.txt")))
		{
			string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 3 && p[0] == "layer")
				LayerMask.Define(int.Parse(p[1]), p[2]);
			else if (p.Length == 2 && p[0] == "tag")
				Tags.Define(p[1]);
		}
		SceneManager.RegisterScene(GameConst.SCENE.Loading.ToString(), 0, Scenes.BuildLoading);
		SceneManager.RegisterScene(GameConst.SCENE.MainMenu.ToString(), 1, Scenes.BuildMainMenu);
		SceneManager.RegisterScene(GameConst.SCENE.ActionPhase.ToString(), 2, Scenes.BuildActionPhase);
		Prefabs.Register();
		SceneManager.LoadScene(0);
		Engine.Step();
	}

	/// <summary>Reads commands until the input ends or quit.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Engine.HasQuit && (line = input.ReadLine()) != null)
			Execute(line, output);
	}

	/// <summary>Runs one command line; a failing or unknown one prints an error line.</summary>
	public static void Execute(string commandLine, TextWriter output)
	{
		string[] p = commandLine.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#"))
			return;
		try
		{
			switch (p[0])
			{
				case "wait":
					Engine.Run(float.Parse(p[1], CultureInfo.InvariantCulture));
					break;
				case "click":
					Click(p[1]);
					break;
				case "set":
					Set(p[1], p.Length > 2 ? p[2] : "");
					break;
				case "show":
					Show(output);
					break;
				case "quit":
					Quit();
					break;
				default:
					output.WriteLine("error: unknown command " + p[0]);
					break;
			}
		}
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.WriteLine("error: " + commandLine.Trim() + ": " + e.Message);
		}
		output.Flush();
	}

	/// <summary>As a button's On Click: a public method without arguments of the loaded active menu or input component of that type.</summary>
	static void Click(string target)
	{
		int dot = target.LastIndexOf('.');
		Type type = FindType(target.Substring(0, dot));
		if (!typeof(BaseMenuController).IsAssignableFrom(type) && type != typeof(MainMenuManager) && type != typeof(IngameMenuManager) && type != typeof(VehicleStandardInput))
			throw new InvalidOperationException(type.Name + " takes no taps");
		MethodInfo method = type.GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
		if (method == null || method.DeclaringType.Assembly != type.Assembly)
			throw new MissingMethodException("no public method without arguments of the game's " + target);
		method.Invoke(Find(type), null);
	}

	/// <summary>Walks fields and properties from a loaded component and sets the last, which must be what a player enters: an InputField's text or a joystick axis.</summary>
	static void Set(string path, string value)
	{
		string[] names = path.Split('.');
		object obj = Find(FindType(names[0]));
		for (int i = 1; i < names.Length; i++)
		{
			Type t = obj.GetType();
			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			FieldInfo f = t.GetField(names[i], flags);
			PropertyInfo p = f == null ? t.GetProperty(names[i], flags) : null;
			if (f == null && p == null)
				throw new MissingMemberException(t.Name, names[i]);
			if (i == names.Length - 1 && !(obj is InputField && names[i] == "text" || obj is ETCJoystick.Axis))
				throw new InvalidOperationException(t.Name + "." + names[i] + " is not entered by the player");
			if (i < names.Length - 1)
				obj = f != null ? f.GetValue(obj) : p.GetValue(obj);
			else if (f != null)
				f.SetValue(obj, Convert(value, f.FieldType));
			else
				p.SetValue(obj, Convert(value, p.PropertyType));
			if (i < names.Length - 1 && obj == null)
				throw new NullReferenceException(names[i] + " is null");
		}
	}

	/// <summary>The scene, each menu showing and every Text under it.</summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (BaseMenuController menu in UnityEngine.Object.FindObjectsOfType<BaseMenuController>().OrderBy(m => m.GetType().Name))
		{
			if (!menu.IsShowing)
				continue;
			output.WriteLine("menu: " + menu.GetType().Name);
			foreach (Text text in menu.GetComponentsInChildren<Text>())
				output.WriteLine("  " + text.gameObject.name + ": " + text.text);
		}
	}

	/// <summary>As Application.Quit: OnApplicationQuit, then PlayerPrefs saved (once).</summary>
	public static void Quit()
	{
		Engine.Quit();
	}

	static Type FindType(string name)
	{
		return new[] { typeof(GameHelper).Assembly, typeof(GameObject).Assembly }
			.Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name)).FirstOrDefault(t => t != null)
			?? throw new TypeLoadException("no type " + name);
	}

	static object Find(Type type)
	{
		if (!typeof(Component).IsAssignableFrom(type))
			throw new InvalidOperationException(type.Name + " is not a component");
		UnityEngine.Object found = UnityEngine.Object.FindObjectOfType(type);
		if (found == null)
			throw new InvalidOperationException("no active " + type.Name);
		return found;
	}

	static object Convert(string value, Type type)
	{
		if (type == typeof(string))
			return value;
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
