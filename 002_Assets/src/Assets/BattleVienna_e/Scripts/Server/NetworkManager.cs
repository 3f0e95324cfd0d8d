using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using GameCore;
using LitJson2;

/// <summary>
/// 게임 서버와의 소켓 접속 (채팅 채널, 생존 확인, 귓속말/방 메시지).
/// <para>주소는 A.BR.ann (예: http://localhost:7001/). A.RFB 와 같은 규약을 쓴다: 접속하면
/// "GET /경로 HTTP/1.1" 과 "Connection: upgrade", "Upgrade: websocket" 헤더를 보내고, 서버가
/// "HTTP/1.1 101 ..." 로 답한 뒤에는 프레임을 주고받는다. 프레임 = 종류 문자 1바이트 + 본문 길이
/// (int32, little endian) 4바이트 + 본문(UTF-8 JSON): 접속과 프레임은 GameCore.SocketClient 가 한다.</para>
/// <para>접속 후 클라이언트가 'A' 프레임(GameCore.SocketManager.AuthRequest)을 보내면 서버는 'A' 프레임(A.UserLoginInfo:
/// USER_SEQ, UUID, CHECKSUM, isNew …)으로 인증을 알리거나 'E' 프레임({"msg": 오류 코드})으로 거절한다.
/// 그 뒤: 'C' 채널 명령 (SocketManager.ChannelCommand) {"command":"subscribe"|"unsubscribe","arg":채널}, 'L' 생존 확인 {"id":n}
/// (서버도 'L' 로 답한다), 'M' 채팅 메시지 (PushMessage, MyAsyncTCPClient), 'P' 귓속말 (A.BR.PQ), 'R' 방 메시지 (A.BR.QQ).</para>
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
	public sealed class Alive
	{
		public int id;
	}

	/// <summary>접속 하나 (GameCore.SocketClient 위에서): 프레임을 보내고 받는다.</summary>
	public sealed class Connection
	{
		private SocketClient client;
		private bool closed;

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
				GameLog.Trace("socket send 'P': " + JsonMapper.ToJson(message));
			}
			else if (message is A.BR.QQ)
			{
				type = 'R';
			}
			Send(type, message);
		}

		public void ChannelEnter(string channel)
		{
			SocketManager.ChannelCommand command = new SocketManager.ChannelCommand();
			command.command = "subscribe";
			command.arg = channel;
			Send('C', command);
		}

		public void ChannelLeave(string channel)
		{
			SocketManager.ChannelCommand command = new SocketManager.ChannelCommand();
			command.command = "unsubscribe";
			command.arg = channel;
			Send('C', command);
		}

		internal void Send(char type, object message)
		{
			if (client == null || closed)
			{
				GameLog.Trace("socket not connected: '" + type + "' " + JsonMapper.ToJson(message));
				return;
			}
			client.Send(type, message);
		}

		internal void Close()
		{
			closed = true;
			if (client != null)
			{
				client.Close();
				client = null;
			}
		}

		// 접속하고, 받은 프레임을 하나씩 onFrame 에 넘긴다 (본문은 client 의 5 바이트째부터 length 바이트)
		internal void Open(string url, Action<ResultCode, string> onOpened, Action<char, SocketClient, int> onFrame, Action<string> onClosed)
		{
			SocketClient.Connect(url, delegate(SocketClient socket, SocketClient.SocketEvent socketEvent, string message)
			{
				if (closed)
				{
					socket.Close();
					return;
				}
				switch (socketEvent)
				{
				case SocketClient.SocketEvent.Connected:
					client = socket;
					onOpened(ResultCode.OK, null);
					break;
				case SocketClient.SocketEvent.DataReceived:
					while (!closed && socket.Length >= 5)
					{
						int length = socket.ReadInt(1);
						if (socket.Length < 5 + length)
						{
							return;
						}
						onFrame(Convert.ToChar(socket.GetByte(0)), socket, length);
						socket.Consume(5 + length);
					}
					break;
				case SocketClient.SocketEvent.Disconnected:
					closed = true;
					onClosed(message);
					break;
				default:
					onOpened(socketEvent == SocketClient.SocketEvent.Timeout ? ResultCode.DISCONNECTED_BY_TIMEOUT : ResultCode.CONNECT_FAILED, message);
					break;
				}
			});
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

	// 켜진 네트워크 인터페이스가 있는가. 게임 서버 (A.BR.anp) 가 이 기계에 있을 수 있어 루프백도 센다
	public static bool IsNetworkAvailable()
	{
		foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
		{
			if (nic.OperationalStatus != OperationalStatus.Down)
			{
				return true;
			}
		}
		return false;
	}

	// A.BR.ann 에 접속해서 request 로 인증한다. 결과는 메인 스레드에서 callback 으로 (인증 전에 끊기면 한 번만)
	public static void ConnectSocket(SocketManager.AuthRequest request, Action<ResultCode, string> callback)
	{
		DisconnectSocket(false);
		// 새 로그인 (저장된 uuid 가 없는 요청): 앞의 접속이 인증한 유저로 요청을 보내지 않는다
		if (string.IsNullOrEmpty(request.uuid))
		{
			userSeq = 0L;
			uuid = string.Empty;
			checksum = string.Empty;
		}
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
			current.Send('A', request);
		}, delegate(char type, SocketClient frame, int length)
		{
			switch (type)
			{
			case 'A':
				A.UserLoginInfo info = frame.Parse<A.UserLoginInfo>(5, length);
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
				SocketManager.ErrorResponse error = frame.Parse<SocketManager.ErrorResponse>(5, length);
				string msg = error == null ? null : error.msg;
				report(msg == "Auth required" ? ResultCode.AUTH_REQUIRED : ResultCode.SERVER_ERROR, msg);
				break;
			case 'L':
				if (MainDataManager.instance != null)
				{
					MainDataManager.instance.ReceivedAlive(frame.Parse<Alive>(5, length));
				}
				break;
			case 'M':
				MyAsyncTCPClient.instance().ReceiveMessage(frame.Parse<PushMessage>(5, length));
				break;
			case 'P':
				A.BR.instance().OnPrivateMessage(frame.Parse<A.BR.PQ>(5, length));
				break;
			case 'R':
				A.BR.instance().OnRoomMessage(frame.Parse<A.BR.QQ>(5, length));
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
