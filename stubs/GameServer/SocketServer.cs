// Stand-in for the game server's socket (the client's NetworkManager connects to BR.ann). Listens on 127.0.0.1 only.
// Handshake: the client's "GET <path> HTTP/1.1 ... Upgrade: websocket" header is answered with
// "HTTP/1.1 101 Switching Protocols". Frames both ways: 1 byte type char, int32 little-endian body length, UTF-8 JSON.
// 'A' (ConnectRequest): a userId (or uuid) of users.json is answered 'A' with that user's log-in info as written
// there; any other id 'E' {"msg":"E_USER_RESOURCE_NO_REGISTER_USER"}. Before log-in every other frame gets 'E'
// {"msg":"Auth required"}. After: 'C' channel commands are accepted silently, 'L' {"id":n} is answered 'L' with
// the same id (1 when it is 0), whispers and room messages ('P', 'R', 'M') are accepted and go nowhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class SocketServer : LoopbackListener
	{
		public const string NoRegisterUser = "E_USER_RESOURCE_NO_REGISTER_USER";

		readonly ServerSettings settings;
		readonly TextWriter log;
		readonly List<TcpClient> clients = new List<TcpClient>();

		public SocketServer(ServerSettings settings, TextWriter log)
		{
			this.settings = settings;
			this.log = log;
		}

		public void Start()
		{
			Listen(settings.SocketPort, "GameServer socket");
		}

		public override void Stop()
		{
			base.Stop();
			lock (clients)
			{
				foreach (TcpClient client in clients)
					client.Close();
				clients.Clear();
			}
		}

		protected override void Accepted(TcpClient client)
		{
			lock (clients)
				clients.Add(client);
		}

		protected override void Serve(TcpClient client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				if (ReadHead(stream) == null)
					return;
				byte[] accept = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nConnection: upgrade\r\nUpgrade: websocket\r\n\r\n");
				stream.Write(accept, 0, accept.Length);
				bool loggedIn = false;
				byte[] head = new byte[5];
				while (ReadFully(stream, head))
				{
					int length = BitConverter.ToInt32(head, 1);
					if (length < 0 || length > 1 << 20)
						return;
					byte[] body = new byte[length];
					if (!ReadFully(stream, body))
						return;
					char type = (char)head[0];
					JsonNode message = Parse(Encoding.UTF8.GetString(body));
					if (type == 'A')
					{
						JsonNode user = FindUser(message);
						if (user == null)
						{
							Send(stream, 'E', ErrorBody(NoRegisterUser));
						}
						else
						{
							loggedIn = true;
							Send(stream, 'A', user.ToJsonString());
						}
					}
					else if (!loggedIn)
					{
						Send(stream, 'E', ErrorBody("Auth required"));
					}
					else if (type == 'L')
					{
						int id = 0;
						if (message != null && message["id"] != null)
							id = message["id"].GetValue<int>();
						Send(stream, 'L', "{\"id\":" + (id == 0 ? 1 : id) + "}");
					}
				}
			}
			catch (Exception e)
			{
				if (!stopping)
					log.WriteLine("game server socket: " + e.Message);
			}
			finally
			{
				lock (clients)
					clients.Remove(client);
				client.Close();
			}
		}

		// The log-in info of the user that the ConnectRequest names (by userId, or by the uuid of an earlier log-in).
		JsonNode FindUser(JsonNode request)
		{
			if (request == null || !File.Exists(settings.UsersFile))
				return null;
			JsonObject users = Parse(File.ReadAllText(settings.UsersFile, Encoding.UTF8)) as JsonObject;
			if (users == null)
				return null;
			string userId = Text(request, "userId");
			string uuid = Text(request, "uuid");
			foreach (KeyValuePair<string, JsonNode> user in users)
			{
				if (!string.IsNullOrEmpty(userId) && user.Key == userId)
					return user.Value;
				if (string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(uuid) && uuid == Text(user.Value, "UUID"))
					return user.Value;
			}
			return null;
		}

		static string Text(JsonNode node, string name)
		{
			JsonNode value = node[name];
			return value != null && value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : null;
		}

		static JsonNode Parse(string json)
		{
			try
			{
				return JsonNode.Parse(json);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static string ErrorBody(string msg)
		{
			return "{\"msg\":" + JsonSerializer.Serialize(msg) + "}";
		}

		static void Send(NetworkStream stream, char type, string json)
		{
			byte[] body = Encoding.UTF8.GetBytes(json);
			byte[] frame = new byte[5 + body.Length];
			frame[0] = (byte)type;
			Buffer.BlockCopy(BitConverter.GetBytes(body.Length), 0, frame, 1, 4);
			Buffer.BlockCopy(body, 0, frame, 5, body.Length);
			lock (stream)
				stream.Write(frame, 0, frame.Length);
		}

		static bool ReadFully(NetworkStream stream, byte[] buffer)
		{
			int offset = 0;
			while (offset < buffer.Length)
			{
				int read = stream.Read(buffer, offset, buffer.Length - offset);
				if (read <= 0)
					return false;
				offset += read;
			}
			return true;
		}
	}
}
