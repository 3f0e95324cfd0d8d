// Stand-in for the remote server's configuration: where the stand-in listens (always 127.0.0.1) and where its
// data is. Read from GameServer/server.json beside the program; the environment variables GAME_SERVER_HTTP_PORT
// and GAME_SERVER_SOCKET_PORT override the ports. Defaults: the dev loading scene's http://localhost:7000/sqnd/
// and http://localhost:7001/.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public sealed class ServerSettings
	{
		public int HttpPort = 7000;
		public string ApiPath = "/sqnd/";
		public int SocketPort = 7001;
		// the folder of server.json, users.json and data/
		public string Folder;
		// "keeps": path -> (form field -> answer field): a request to that path sets what later answers to the same user
		// give in that field (the new name after user_resource/change_user_name)
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> Keeps =
			new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

		// "chooses": path -> the form field whose value V chooses the answer <path>.<V>.json beside <path>.json (HttpApi)
		public System.Collections.Generic.Dictionary<string, string> Chooses = new System.Collections.Generic.Dictionary<string, string>();

		// "rooms": a room's stage -> the USER_SEQs already waiting in a room made for that stage (the realtime arena's
		// other player)
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> Rooms =
			new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();

		public string DataFolder
		{
			get { return Path.Combine(Folder, "data"); }
		}

		public string UsersFile
		{
			get { return Path.Combine(Folder, "users.json"); }
		}

		public static ServerSettings Read()
		{
			return Read(Path.Combine(AppContext.BaseDirectory, "GameServer"));
		}

		public static ServerSettings Read(string folder)
		{
			ServerSettings settings = new ServerSettings();
			settings.Folder = folder;
			string file = Path.Combine(folder, "server.json");
			if (File.Exists(file))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					JsonElement value;
					if (doc.RootElement.TryGetProperty("httpPort", out value))
						settings.HttpPort = value.GetInt32();
					if (doc.RootElement.TryGetProperty("apiPath", out value))
						settings.ApiPath = value.GetString();
					if (doc.RootElement.TryGetProperty("socketPort", out value))
						settings.SocketPort = value.GetInt32();
					if (doc.RootElement.TryGetProperty("keeps", out value))
						settings.Keeps = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>>(value.GetRawText());
					if (doc.RootElement.TryGetProperty("chooses", out value))
						settings.Chooses = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(value.GetRawText());
					if (doc.RootElement.TryGetProperty("rooms", out value))
						settings.Rooms = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>>(value.GetRawText());
				}
			}
			settings.HttpPort = Override("GAME_SERVER_HTTP_PORT", settings.HttpPort);
			settings.SocketPort = Override("GAME_SERVER_SOCKET_PORT", settings.SocketPort);
			if (!settings.ApiPath.StartsWith("/"))
				settings.ApiPath = "/" + settings.ApiPath;
			if (!settings.ApiPath.EndsWith("/"))
				settings.ApiPath += "/";
			return settings;
		}

		static int Override(string name, int value)
		{
			string text = Environment.GetEnvironmentVariable(name);
			int port;
			return !string.IsNullOrEmpty(text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) ? port : value;
		}
	}
}
