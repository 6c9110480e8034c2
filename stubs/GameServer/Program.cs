// Runs the web API stand-in on its own: GameServer [--port N] [--version V], until killed.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 0, version = 1;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
					port = int.Parse(args[++i]);
				else if (args[i] == "--version")
					version = int.Parse(args[++i]);
			}
			using (Server server = new Server(port, version))
			{
				server.Start();
				Console.WriteLine("GameServer listening on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
