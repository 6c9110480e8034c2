using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// Runs the game from its start command (the example host) on a command script, as a user would pipe one in.
static class GameRun
{
	/// A player data folder of its own (the folder name is the device id), with PlayerPrefs entries given as JSON members.
	public static string NewDataDir(string prefs = "")
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{" + prefs + "}");
		return dir;
	}

	/// A returning player whose name is saved, so the game starts at the main menu.
	public const string Ann = "\"username\":[\"string\",\"Ann\"]";

	/// Runs the host on the script with the data folder (a new one unless given) and returns what it printed.
	public static string Run(string script, string dataDir = null, string args = "")
	{
		dataDir ??= NewDataDir();
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + args)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir;
		info.Environment["UNITY_DEVICE_ID"] = Path.GetFileName(dataDir);
		info.Environment["PING_HOST"] = "127.0.0.1";
		using var process = Process.Start(info);
		var error = process.StandardError.ReadToEndAsync();
		var output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(script.Replace("\r", ""));
		process.StandardInput.Close();
		if (!process.WaitForExit(180000)) { process.Kill(true); throw new TimeoutException(output.Result); }
		return output.Result + error.Result;
	}

	/// The menu that the last `show` found showing.
	public static string LastMenu(string output)
	{
		int start = output.LastIndexOf("menu: ") + 6;
		return output.Substring(start, output.IndexOf('\n', start) - start);
	}

	/// The text after the last `show` that names the menu, from "menu: NAME" up to the next menu or scene line.
	public static string Menu(string output, string name)
	{
		int start = output.LastIndexOf("menu: " + name + "\n");
		Xunit.Assert.True(start >= 0, "menu " + name + " never showed:\n" + output);
		int end = output.IndexOf('\n', start);
		int stop = new[] { output.IndexOf("\nscene: ", end), output.IndexOf("\nmenu: ", end), output.Length }.Where(i => i >= 0).Min();
		return output.Substring(start, stop - start);
	}
}
