using System;
using System.Diagnostics;
using System.IO;

/// Runs the game from its start command (the example host) on a command script, as a user would pipe one in.
static class GameRun
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// Runs the host with its own player data folder (a new one unless given) and returns what it printed.
	public static string Run(string script, string dataDir = null, string args = "")
	{
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + args)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir ?? NewDataDir();
		info.Environment["UNITY_DEVICE_ID"] = Path.GetFileName(dataDir ?? Guid.NewGuid().ToString("N"));
		info.Environment["PING_HOST"] = "127.0.0.1";
		using var process = Process.Start(info);
		var error = process.StandardError.ReadToEndAsync();
		var output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(script.Replace("\r", ""));
		process.StandardInput.Close();
		if (!process.WaitForExit(180000)) { process.Kill(true); throw new TimeoutException(output.Result); }
		return output.Result + error.Result;
	}
}
