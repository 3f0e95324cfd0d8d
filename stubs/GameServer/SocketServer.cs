// Stand-in for the game server's socket (the client's NetworkManager connects to BR.ann). Listens on 127.0.0.1 only.
// Handshake: the client's "GET <path> HTTP/1.1 ... Upgrade: websocket" header is answered with
// "HTTP/1.1 101 Switching Protocols". Frames both ways: 1 byte type char, int32 little-endian body length, UTF-8 JSON.
// 'A' (ConnectRequest): a userId (or uuid) of users.json is answered 'A' with that user's log-in info as written
// there; any other id 'E' {"msg":"E_USER_RESOURCE_NO_REGISTER_USER"}. Before log-in every other frame gets 'E'
// {"msg":"Auth required"}. After: 'C' {"command":"subscribe"|"unsubscribe","arg":channel} joins or leaves a channel
// and {"command":"channels"} is answered 'C' {"channels":[…]} (the channels joined on this socket), 'M' (a chat
// message) goes to every socket that joined its "channel", the sender's included, 'P' (a whisper) to the sockets
// of the user whose USER_SEQ is its "to"; 'L' {"id":n} is answered 'L' with the same id (1
// when it is 0).
// Rooms (the boss raid's and the realtime arena's, A.BR.QQ 'R' frames, answered with A.BR.PQ 'P' frames from "0"): a
// NEW_ROOM_REQUEST makes a room of its stage, a ROOM_REQUEST joins the stage's open room or makes one, a ROOM_FIND (an
// invitation accepted) joins the room of its battle_id (none named: the stage's open room) or makes it; a room made for
// a stage that server.json's "rooms" names holds the users it lists as already waiting there. The first socket in a
// room is told ROOM_RESPONSE_OWNER (not a ROOM_FIND's), a later one ROOM_RESPONSE, the message being the room's battle_id; ROOM_INFO adds
// its sender to the users and sends every socket of the room ROOM_INFO {battle_id, users, stage}; ROOM_START is sent
// on to every socket of the room; ROOM_EXIT answers its sender ROOM_EXIT and leaves, ROOM_EXIT_ALL sends every socket
// ROOM_EXIT and ends the room. A whisper of type ROOM_INVITE is answered to its sender RECEIVED_ROOM_INVITE from
// its addressee, with the addressee's USER_NAME of users.json (or its USER_SEQ).
// The session key (GameCore.SocketManager): 'K' (a zero byte, then a 16-byte AES key encrypted with the public key
// of the client's ServerCertificate, PKCS#1) is answered '0' {"iv": base64}; from then on an 'X' frame holds a
// frame encrypted with that key and IV (AES-128-CBC, PKCS#7), which is read as if it came plain. The private key
// is socket-key.pem beside users.json; it is the stand-in's own, made for it.
// Pushes (mail): the answer to a logged-in socket's first 'L' (which the chat sends once it listens,
// ChattingController.initSocketClient) is followed by a 'P' frame for each A.BR.PQ of data/<ID>/socket/push.json,
// as written there (the GM notice: type "NOTICE", its message the notice's texts by language), once a socket; once
// the user asked the HTTP API for path P, those of data/<ID>/after/<P>/socket/push.json go to the user's sockets (the
// mail count after the mailbox is emptied, type "MESSAGE_CNT").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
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
		// the sockets that logged in: their stream, user and channels
		readonly List<Session> sessions = new List<Session>();
		// the open rooms, by battle_id
		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		int roomCount;

		sealed class Session
		{
			public NetworkStream Stream;
			public string UserSeq;
			public string UserId;
			public bool Pushed;
			public readonly HashSet<string> Channels = new HashSet<string>();
			public byte[] Key;
			public byte[] Iv;
		}

		sealed class Room
		{
			public string BattleId, Stage;
			public readonly List<string> Users = new List<string>();
			public readonly List<Session> Sockets = new List<Session>();
		}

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
			Session session = null;
			try
			{
				NetworkStream stream = client.GetStream();
				if (ReadHead(stream) == null)
					return;
				byte[] accept = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nConnection: upgrade\r\nUpgrade: websocket\r\n\r\n");
				stream.Write(accept, 0, accept.Length);
				session = new Session { Stream = stream };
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
					if (type == 'K')
					{
						session.Key = KeyOf(body);
						session.Iv = RandomNumberGenerator.GetBytes(16);
						Send(stream, '0', "{\"iv\":\"" + Convert.ToBase64String(session.Iv) + "\"}");
						continue;
					}
					if (type == 'X' && session.Key != null)
					{
						byte[] frame = Decrypt(session, body);
						if (frame.Length < 5)
							return;
						type = (char)frame[0];
						body = frame[5..];
					}
					Answer(session, type, Parse(Encoding.UTF8.GetString(body)));
				}
			}
			catch (Exception e)
			{
				if (!stopping)
					log.WriteLine("game server socket: " + e.Message);
			}
			finally
			{
				lock (sessions)
					sessions.Remove(session);
				lock (rooms)
					foreach (Room room in rooms.Values)
						room.Sockets.Remove(session);
				lock (clients)
					clients.Remove(client);
				client.Close();
			}
		}

		// What a frame of that type asks, answered on its socket (or the sockets of its channel or addressee).
		void Answer(Session session, char type, JsonNode message)
		{
			NetworkStream stream = session.Stream;
			if (type == 'A')
			{
				string userId;
				JsonNode user = FindUser(message, out userId);
				if (user == null)
				{
					Send(stream, 'E', ErrorBody(NoRegisterUser));
					return;
				}
				session.UserSeq = user["USER_SEQ"] == null ? null : user["USER_SEQ"].ToString();
				session.UserId = userId;
				lock (sessions)
					if (!sessions.Contains(session))
						sessions.Add(session);
				Send(stream, 'A', user.ToJsonString());
			}
			else if (session.UserSeq == null)
			{
				Send(stream, 'E', ErrorBody("Auth required"));
			}
			else if (type == 'L')
			{
				int id = 0;
				if (message != null && message["id"] != null)
					id = message["id"].GetValue<int>();
				Send(stream, 'L', "{\"id\":" + (id == 0 ? 1 : id) + "}");
				if (!session.Pushed)
					Push(session);
			}
			else if (type == 'C' && message != null)
			{
				string command = Text(message, "command"), channel = Text(message, "arg");
				lock (sessions)
				{
					if (command == "subscribe" && !string.IsNullOrEmpty(channel))
						session.Channels.Add(channel);
					else if (command == "unsubscribe" && channel != null)
						session.Channels.Remove(channel);
					else if (command == "channels")
						Send(stream, 'C', "{\"channels\":" + JsonSerializer.Serialize(session.Channels) + "}");
				}
			}
			else if ((type == 'M' || type == 'P') && message != null)
			{
				string channel = Text(message, "channel"), to = Text(message, "to");
				List<Session> targets = new List<Session>();
				lock (sessions)
					foreach (Session other in sessions)
						if (type == 'M' ? channel != null && other.Channels.Contains(channel) : other.UserSeq == to)
							targets.Add(other);
				foreach (Session target in targets)
					Send(target.Stream, type, message.ToJsonString());
				if (type == 'P' && Text(message, "type") == "ROOM_INVITE")
					Send(stream, 'P', Whisper("RECEIVED_ROOM_INVITE", to, session.UserSeq, NameOf(to)));
			}
			else if (type == 'R' && message != null)
			{
				AnswerRoom(session, message);
			}
		}

		// A room message: the room made, joined, told who is in it, started, left.
		void AnswerRoom(Session session, JsonNode message)
		{
			string kind = Text(message, "type"), stage = Text(message, "stage"), battleId = Text(message, "battle_id");
			List<Session> targets = new List<Session>();
			string kindSent = kind, body = battleId;
			lock (rooms)
			{
				Room room;
				if (kind == "NEW_ROOM_REQUEST" || kind == "ROOM_REQUEST" || kind == "ROOM_FIND")
				{
					room = null;
					bool named = kind == "ROOM_FIND" && !string.IsNullOrEmpty(battleId);
					if (named)
						rooms.TryGetValue(battleId, out room);
					else if (kind != "NEW_ROOM_REQUEST")
						foreach (Room open in rooms.Values)
							if (open.Stage == stage)
								room = open;
					if (room == null)
					{
						room = new Room { BattleId = named ? battleId : "ROOM_" + stage + "_" + (++roomCount), Stage = stage };
						if (stage != null && settings.Rooms.ContainsKey(stage))
							room.Users.AddRange(settings.Rooms[stage]);
						rooms[room.BattleId] = room;
					}
					kindSent = room.Sockets.Count == 0 && kind != "ROOM_FIND" ? "ROOM_RESPONSE_OWNER" : "ROOM_RESPONSE";
					body = room.BattleId;
					if (!room.Sockets.Contains(session))
						room.Sockets.Add(session);
					targets.Add(session);
				}
				else if (battleId == null || !rooms.TryGetValue(battleId, out room))
				{
					return;
				}
				else if (kind == "ROOM_INFO")
				{
					if (!room.Users.Contains(session.UserSeq))
						room.Users.Add(session.UserSeq);
					if (!room.Sockets.Contains(session))
						room.Sockets.Add(session);
					body = JsonSerializer.Serialize(new Dictionary<string, object> { { "battle_id", room.BattleId }, { "users", room.Users }, { "stage", room.Stage } });
					targets.AddRange(room.Sockets);
				}
				else if (kind == "ROOM_START")
				{
					targets.AddRange(room.Sockets);
				}
				else if (kind == "ROOM_EXIT" || kind == "ROOM_EXIT_ALL")
				{
					kindSent = "ROOM_EXIT";
					targets.AddRange(kind == "ROOM_EXIT" ? new List<Session> { session } : room.Sockets);
					room.Users.Remove(session.UserSeq);
					room.Sockets.Remove(session);
					if (kind == "ROOM_EXIT_ALL" || room.Sockets.Count == 0)
						rooms.Remove(room.BattleId);
				}
				else
				{
					return;
				}
			}
			foreach (Session target in targets)
				Send(target.Stream, 'P', Whisper(kindSent, "0", target.UserSeq, body));
		}

		static string Whisper(string kind, string from, string to, string message)
		{
			return JsonSerializer.Serialize(new Dictionary<string, string> { { "from", from }, { "to", to }, { "message", message }, { "type", kind } });
		}

		// The pushes after the user asked path (data/<ID>/after/<path>/socket/push.json) to each socket of that user.
		public void PushAfter(string userId, string path)
		{
			lock (sessions)
				foreach (Session session in sessions)
					if (session.UserId == userId)
						Push(session, Path.Combine(settings.DataFolder, userId, "after", path, "socket", "push.json"));
		}

		// The user's pending pushes (data/<ID>/socket/push.json, a list of A.BR.PQ), each a 'P' frame, once a socket.
		void Push(Session session)
		{
			session.Pushed = true;
			Push(session, Path.Combine(settings.DataFolder, session.UserId ?? "", "socket", "push.json"));
		}

		void Push(Session session, string file)
		{
			JsonArray pushes = session.UserId != null && File.Exists(file) ? Parse(File.ReadAllText(file, Encoding.UTF8)) as JsonArray : null;
			if (pushes != null)
				foreach (JsonNode push in pushes)
					Send(session.Stream, 'P', push.ToJsonString());
		}

		// The USER_NAME of the user of users.json with that USER_SEQ (its USER_SEQ when there is none).
		string NameOf(string userSeq)
		{
			JsonObject users = File.Exists(settings.UsersFile) ? Parse(File.ReadAllText(settings.UsersFile, Encoding.UTF8)) as JsonObject : null;
			if (users != null)
				foreach (KeyValuePair<string, JsonNode> user in users)
					if (user.Value["USER_SEQ"] != null && user.Value["USER_SEQ"].ToString() == userSeq && Text(user.Value, "USER_NAME") != null)
						return Text(user.Value, "USER_NAME");
			return userSeq;
		}

		// The session key that a 'K' frame carries: a zero byte, then the key encrypted with the server's public key.
		byte[] KeyOf(byte[] body)
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportFromPem(File.ReadAllText(Path.Combine(settings.Folder, "socket-key.pem")));
				return rsa.Decrypt(body[1..], RSAEncryptionPadding.Pkcs1);
			}
		}

		static byte[] Decrypt(Session session, byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = session.Key;
				return aes.DecryptCbc(data, session.Iv);
			}
		}

		// The log-in info of the user that the ConnectRequest names (by userId, or by the uuid of an earlier log-in).
		JsonNode FindUser(JsonNode request, out string userIdFound)
		{
			userIdFound = null;
			if (request == null || !File.Exists(settings.UsersFile))
				return null;
			JsonObject users = Parse(File.ReadAllText(settings.UsersFile, Encoding.UTF8)) as JsonObject;
			if (users == null)
				return null;
			string userId = Text(request, "userId");
			string uuid = Text(request, "uuid");
			foreach (KeyValuePair<string, JsonNode> user in users)
			{
				if ((!string.IsNullOrEmpty(userId) && user.Key == userId)
					|| (string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(uuid) && uuid == Text(user.Value, "UUID")))
				{
					userIdFound = user.Key;
					return user.Value;
				}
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
