// Stand-in for the studio's web API (ALTARIX) that the game talks to: a plain HttpListener on 127.0.0.1.
// It answers each APIConsts path after "api/" (the query MakeRequestURL appends is not needed here)
// with JSON as the game's ALTARIX data classes read it, and keeps users and best scores in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		private sealed class User
		{
			public int ID;
			public string DeviceID, UserName;
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly int gameVersion;
		private readonly List<User> users = new List<User>();
		// Best score per (user id, mode id).
		private readonly Dictionary<(int, int), int> best = new Dictionary<(int, int), int>();

		public string Url { get; }

		/// <summary>
		/// Port 0 picks a free port. A gameVersion above the game's 100 makes it show the update notice.
		/// </summary>
		public Server(int port = 0, int gameVersion = 1)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			this.gameVersion = gameVersion;
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
		}

		public void Start()
		{
			listener.Start();
			Task.Run(Listen);
		}

		public void Dispose()
		{
			listener.Close();
		}

		private async Task Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; } // closed by Dispose
				Handle(context);
			}
		}

		private void Handle(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				string path = context.Request.Url.AbsolutePath;
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				object reply = null;
				if (path.StartsWith("/api/"))
				{
					lock (users)
						reply = Answer(path.Substring(5).Split('/'), body);
				}
				byte[] bytes = reply == null ? new byte[0] : JsonSerializer.SerializeToUtf8Bytes(reply);
				response.StatusCode = reply == null ? 404 : 200;
				response.ContentType = "application/json";
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: " + e.Message);
				response.StatusCode = 400;
			}
			response.Close();
		}

		private object Answer(string[] path, string body)
		{
			int arg = 0;
			if (path.Length > 1 && !int.TryParse(path[1], out arg))
				return null;
			switch (path[0])
			{
				case "getRefreshToken":
					return new { Token = Guid.NewGuid().ToString("N") };
				case "getinitdata":
				case "getgameinfo":
					return new { GameVersion = gameVersion };
				case "getadsconfig":
					return new { BannerID = "stand-in-banner-" + arg, FullscreenID = "stand-in-fullscreen-" + arg };
				case "getTopHighScoreWithModeID":
					return new
					{
						users = best.Where(b => b.Key.Item2 == arg)
							.Join(users, b => b.Key.Item1, u => u.ID, (b, u) => new { u, b.Value })
							.OrderByDescending(x => x.Value).ThenBy(x => x.u.ID).Take(10)
							.Select(x => new { x.u.ID, x.u.UserName, highScores = new[] { new { ModeID = arg, Score = x.Value } } })
					};
			}
			if (path[0] != "createuser" && path[0] != "updateHighScore")
				return null;
			using JsonDocument doc = JsonDocument.Parse(body);
			JsonElement request = doc.RootElement;
			switch (path[0])
			{
				case "createuser":
					{
						// One user per device: the same device gets its user back, under the name it sends now.
						string deviceID = request.GetProperty("DeviceID").GetString();
						User user = users.Find(u => u.DeviceID == deviceID);
						if (user == null)
						{
							user = new User { ID = users.Count + 1, DeviceID = deviceID };
							users.Add(user);
						}
						user.UserName = request.GetProperty("UserName").GetString();
						return new { user.ID, user.UserName, user.DeviceID };
					}
				case "updateHighScore":
					{
						int userID = request.GetProperty("UserID").GetInt32(), modeID = request.GetProperty("ModeID").GetInt32();
						int score = request.GetProperty("Score").GetInt32(), old;
						if (!best.TryGetValue((userID, modeID), out old) || old < score)
							best[(userID, modeID)] = score;
						return new { UserID = userID, ModeID = modeID, Score = best[(userID, modeID)] };
					}
			}
			return null;
		}
	}
}
