// The example's start command: `dotnet run --project example [-- --server URL]`, then commands on
// standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--server");
		Host.Start(i >= 0 && i + 1 < args.Length ? args[i + 1] : null);
		Host.Run(Console.In, Console.Out);
		Host.Quit();
	}
}
