using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameCore;
using LitJson2;

/// <summary>
/// 게임 서버와의 소켓 접속 (채팅 채널, 생존 확인, 귓속말/방 메시지).
/// <para>주소는 A.BR.ann (예: http://localhost:7001/). A.RFB 와 같은 규약을 쓴다: 접속하면
/// "GET /경로 HTTP/1.1" 과 "Connection: upgrade", "Upgrade: websocket" 헤더를 보내고, 서버가
/// "HTTP/1.1 101 ..." 로 답한 뒤에는 프레임을 주고받는다. 프레임 = 종류 문자 1바이트 + 본문 길이
/// (int32, little endian) 4바이트 + 본문(UTF-8 JSON).</para>
/// <para>접속 후 클라이언트가 'A' 프레임(ConnectRequest)을 보내면 서버는 'A' 프레임(A.UserLoginInfo:
/// USER_SEQ, UUID, CHECKSUM, isNew …)으로 인증을 알리거나 'E' 프레임({"msg": 오류 코드})으로 거절한다.
/// 그 뒤: 'C' 채널 명령 {"command":"subscribe"|"unsubscribe","arg":채널}, 'L' 생존 확인 {"id":n}
/// (서버도 'L' 로 답한다), 'M' 채팅 메시지 (PushMessage, MyAsyncTCPClient), 'P' 귓속말 (A.BR.PQ), 'R' 방 메시지 (A.BR.QQ).</para>
/// <para>소켓은 백그라운드 스레드에서 읽고, 콜백은 A.YO 를 거쳐 메인 스레드에서 부른다.</para>
/// </summary>
public static class NetworkManager
{
	// 화면이 꺼졌다가 돌아왔을 때 다시 접속하는 기준 시간(초)
	public const double RESUME_THRESHOLD_SECOND = 60.0;
	// 생존 확인 패킷을 보내는 간격(초)
	public const float ALIVE_TERM = 30f;

	public enum ResultCode
	{
		NONE,
		OK,
		CONNECT_FAILED,
		DISCONNECTED_IN_INITIALIZE,
		DISCONNECTED_BY_SERVER,
		DISCONNECTED_BY_TIMEOUT,
		AUTH_REQUIRED,
		AUTH_FAILED,
		SERVER_ERROR
	}

	[GameData]
	public sealed class ConnectRequest
	{
		public string uuid;
		public int serverid;
		public string checksum;
		public long userSeq;
		public string userId;
		public string profile;
		public string accessToken;
		public string login_type;
		public string status;
		public string deviceOs;
		public string deviceOsDetail;
		public string channel;
		public string store;
		public string lang_type;
	}

	[GameData]
	public sealed class Alive
	{
		public int id;
	}

	[GameData]
	public sealed class ChannelCommand
	{
		public string command;
		public string arg;
	}

	[GameData]
	public sealed class ErrorMessage
	{
		public string msg;
	}

	/// <summary>접속 하나: 프레임을 보내고 받는다.</summary>
	public sealed class Connection
	{
		private Socket socket;
		private readonly object sendLock = new object();
		private bool closed;
		private Action<char, string> onFrame;
		private Action<string> onClosed;

		// 메시지를 종류에 맞는 프레임으로 보낸다 (Alive 'L', A.BR.PQ 'P', A.BR.QQ 'R', 그 밖 'M')
		public void Send<T>(T message)
		{
			char type = 'M';
			if (message is Alive)
			{
				type = 'L';
			}
			else if (message is A.BR.PQ)
			{
				type = 'P';
			}
			else if (message is A.BR.QQ)
			{
				type = 'R';
			}
			Send(type, JsonMapper.ToJson(message));
		}

		public void ChannelEnter(string channel)
		{
			ChannelCommand command = new ChannelCommand();
			command.command = "subscribe";
			command.arg = channel;
			Send('C', JsonMapper.ToJson(command));
		}

		public void ChannelLeave(string channel)
		{
			ChannelCommand command = new ChannelCommand();
			command.command = "unsubscribe";
			command.arg = channel;
			Send('C', JsonMapper.ToJson(command));
		}

		internal void Send(char type, string json)
		{
			Socket s = socket;
			if (s == null || closed)
			{
				GameLog.Trace("socket not connected: '" + type + "' " + json);
				return;
			}
			byte[] body = Encoding.UTF8.GetBytes(json);
			byte[] frame = new byte[5 + body.Length];
			frame[0] = (byte)type;
			Buffer.BlockCopy(BitConverter.GetBytes(body.Length), 0, frame, 1, 4);
			Buffer.BlockCopy(body, 0, frame, 5, body.Length);
			try
			{
				lock (sendLock)
				{
					s.Send(frame);
				}
			}
			catch (Exception ex)
			{
				GameLog.Trace("socket send failed: " + ex.Message);
			}
		}

		internal void Close()
		{
			closed = true;
			Socket s = socket;
			socket = null;
			if (s != null)
			{
				try
				{
					s.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		// 백그라운드 스레드: 접속, 핸드셰이크, 프레임 읽기. 결과는 메인 스레드로 넘긴다
		internal void Open(string url, Action<ResultCode, string> onOpened, Action<char, string> onFrame, Action<string> onClosed)
		{
			this.onFrame = onFrame;
			this.onClosed = onClosed;
			A.YO pump = A.YO.alf;
			Thread thread = new Thread(delegate()
			{
				Socket s = null;
				try
				{
					Uri uri = new Uri(url);
					s = new Socket(SocketType.Stream, ProtocolType.Tcp);
					s.ReceiveTimeout = 15000;
					s.Connect(uri.Host, uri.Port);
					string request = "GET " + uri.PathAndQuery + " HTTP/1.1\r\nHost: " + uri.Host + "\r\nConnection: upgrade\r\nUpgrade: websocket\r\n\r\n";
					s.Send(Encoding.UTF8.GetBytes(request));
					string header = ReadHeader(s);
					string[] parts = header.Split(' ');
					if (parts.Length < 2 || parts[1] != "101")
					{
						throw new Exception("Bad handshake: " + header);
					}
					s.ReceiveTimeout = 0;
				}
				catch (Exception ex)
				{
					if (s != null)
					{
						s.Close();
					}
					ResultCode code = ex is SocketException && ((SocketException)ex).SocketErrorCode == SocketError.TimedOut ? ResultCode.DISCONNECTED_BY_TIMEOUT : ResultCode.CONNECT_FAILED;
					string message = ex.Message;
					pump.B(delegate { onOpened(code, message); });
					return;
				}
				socket = s;
				pump.B(delegate { onOpened(ResultCode.OK, null); });
				ReadFrames(s, pump);
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static string ReadHeader(Socket s)
		{
			List<byte> bytes = new List<byte>();
			byte[] one = new byte[1];
			while (true)
			{
				if (s.Receive(one) <= 0)
				{
					throw new Exception("Remote host disconnect.");
				}
				bytes.Add(one[0]);
				int n = bytes.Count;
				if (n >= 4 && bytes[n - 4] == 13 && bytes[n - 3] == 10 && bytes[n - 2] == 13 && bytes[n - 1] == 10)
				{
					return Encoding.UTF8.GetString(bytes.ToArray(), 0, n - 4);
				}
			}
		}

		private static bool ReadFully(Socket s, byte[] buffer)
		{
			int offset = 0;
			while (offset < buffer.Length)
			{
				int read = s.Receive(buffer, offset, buffer.Length - offset, SocketFlags.None);
				if (read <= 0)
				{
					return false;
				}
				offset += read;
			}
			return true;
		}

		private void ReadFrames(Socket s, A.YO pump)
		{
			string reason = null;
			try
			{
				byte[] head = new byte[5];
				while (ReadFully(s, head))
				{
					int length = BitConverter.ToInt32(head, 1);
					byte[] body = new byte[length];
					if (!ReadFully(s, body))
					{
						break;
					}
					char type = (char)head[0];
					string json = Encoding.UTF8.GetString(body);
					pump.B(delegate { if (!closed) onFrame(type, json); });
				}
			}
			catch (Exception ex)
			{
				reason = ex.Message;
			}
			if (!closed)
			{
				string message = reason ?? "Remote host disconnect.";
				pump.B(delegate { if (!closed) { closed = true; onClosed(message); } });
			}
		}
	}

	private static Connection connection = new Connection();
	private static long userSeq;
	private static string uuid = string.Empty;
	private static string checksum = string.Empty;
	private static bool firstConnect;

	public static Connection GetSocket()
	{
		return connection;
	}

	public static long GetUserSeq()
	{
		return userSeq;
	}

	public static string GetUUID()
	{
		return uuid;
	}

	public static string GetChecksum()
	{
		return checksum;
	}

	// 이번 접속으로 계정이 새로 만들어졌는가 (인증 응답의 isNew)
	public static bool IsFirstConnect()
	{
		return firstConnect;
	}

	public static bool IsNetworkAvailable()
	{
		return NetworkInterface.GetIsNetworkAvailable();
	}

	// A.BR.ann 에 접속해서 request 로 인증한다. 결과는 메인 스레드에서 callback 으로 (인증 전에 끊기면 한 번만)
	public static void ConnectSocket(ConnectRequest request, Action<ResultCode, string> callback)
	{
		DisconnectSocket(false);
		Connection current = new Connection();
		connection = current;
		bool authenticated = false;
		bool reported = false;
		Action<ResultCode, string> report = delegate(ResultCode code, string reason)
		{
			if (reported)
			{
				return;
			}
			reported = true;
			if (code != ResultCode.OK)
			{
				current.Close();
			}
			callback(code, reason);
		};
		current.Open(A.BR.ann, delegate(ResultCode code, string reason)
		{
			if (code != ResultCode.OK)
			{
				report(code, reason);
				return;
			}
			current.Send('A', JsonMapper.ToJson(request));
		}, delegate(char type, string json)
		{
			switch (type)
			{
			case 'A':
				A.UserLoginInfo info = JsonMapper.ToObject<A.UserLoginInfo>(json);
				if (info == null || string.IsNullOrEmpty(info.UUID))
				{
					report(ResultCode.AUTH_FAILED, "Invalid Server Auth");
					return;
				}
				userSeq = info.USER_SEQ;
				uuid = info.UUID;
				checksum = info.CHECKSUM;
				firstConnect = info.isNew;
				authenticated = true;
				report(ResultCode.OK, null);
				break;
			case 'E':
				ErrorMessage error = JsonMapper.ToObject<ErrorMessage>(json);
				string msg = error == null ? null : error.msg;
				report(msg == "Auth required" ? ResultCode.AUTH_REQUIRED : ResultCode.SERVER_ERROR, msg);
				break;
			case 'L':
				if (MainDataManager.instance != null)
				{
					MainDataManager.instance.ReceivedAlive(JsonMapper.ToObject<Alive>(json));
				}
				break;
			case 'M':
				MyAsyncTCPClient.instance().ReceiveMessage(json);
				break;
			case 'P':
				A.BR.instance().OnPrivateMessage(JsonMapper.ToObject<A.BR.PQ>(json));
				break;
			case 'R':
				A.BR.instance().OnRoomMessage(JsonMapper.ToObject<A.BR.QQ>(json));
				break;
			}
		}, delegate(string reason)
		{
			if (!authenticated)
			{
				report(ResultCode.DISCONNECTED_IN_INITIALIZE, reason);
			}
			else
			{
				// 인증 뒤에 끊기면 다음 생존 확인(SendAlive)이 응답을 받지 못해 다시 접속하게 된다
				GameLog.Trace("[Socket Closed] " + reason);
			}
		});
	}

	public static void DisconnectSocket(bool destroyObject)
	{
		connection.Close();
	}
}
