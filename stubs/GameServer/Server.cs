// Stand-in for the game's remote server as a whole: the HTTP API (HttpApi) and the socket (SocketServer), both on
// 127.0.0.1 at the ports of ServerSettings. The player starts it before the first scene and stops it at exit.
using System;
using System.IO;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		readonly HttpApi http;
		readonly SocketServer socket;

		public ServerSettings Settings { get; private set; }

		public Server(ServerSettings settings, TextWriter log)
		{
			Settings = settings;
			http = new HttpApi(settings, log);
			socket = new SocketServer(settings, log);
			http.Asked = socket.PushAfter;
		}

		// Starts a server with the settings beside the program (GameServer/server.json).
		public static Server Start(TextWriter log)
		{
			Server server = new Server(ServerSettings.Read(), log);
			server.Start();
			return server;
		}

		public void Start()
		{
			http.Start();
			try
			{
				socket.Start();
			}
			catch (Exception)
			{
				http.Stop();
				throw;
			}
		}

		public void Stop()
		{
			http.Stop();
			socket.Stop();
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
