using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson2;

namespace GameCore
{
	/// <summary>
	/// 게임 서버와의 소켓 하나 (SocketManager, NetworkManager 가 쓴다).
	/// <para>주소는 A.BR.ann (예: http://localhost:7001/): 접속하면 "GET /경로 HTTP/1.1" 과 "Connection: upgrade",
	/// "Upgrade: websocket" 헤더를 보내고, 서버가 "HTTP/1.1 101 ..." 로 답한 뒤에는 프레임을 주고받는다.
	/// 프레임 = 종류 문자 1바이트 + 본문 길이 (int32, little endian) 4바이트 + 본문 (JSON 이나 바이트).</para>
	/// <para>받은 바이트는 버퍼에 쌓이고, 콜백 (DataReceived) 이 버퍼를 읽고 (GetByte, ReadInt, Parse) 다 쓴 만큼
	/// 버린다 (Consume). 소켓은 백그라운드 스레드에서 읽고, 콜백은 A.YO 를 거쳐 메인 스레드에서 부른다.</para>
	/// </summary>
	public sealed class SocketClient
	{
		public enum SocketEvent
		{
			Connected,
			DataReceived,
			Disconnected,
			Timeout,
			Error
		}

		private Socket socket;
		private readonly object sendLock = new object();
		private bool closed;
		private List<byte> buffer = new List<byte>();

		private SocketClient()
		{
		}

		public int Length
		{
			get { return this.buffer.Count; }
		}

		// host 에 접속한다 (비어 있으면 A.BR.ann). 결과와 받은 데이터는 메인 스레드에서 callback 으로
		public static void Connect(string host, Action<SocketClient, SocketEvent, string> callback)
		{
			SocketClient client = new SocketClient();
			string url = string.IsNullOrEmpty(host) ? A.BR.ann : host;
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
					SocketEvent failed = ex is SocketException && ((SocketException)ex).SocketErrorCode == SocketError.TimedOut ? SocketEvent.Timeout : SocketEvent.Error;
					string message = ex.Message;
					pump.B(delegate { callback(client, failed, message); });
					return;
				}
				client.socket = s;
				pump.B(delegate { callback(client, SocketEvent.Connected, null); });
				client.Read(s, pump, callback);
			});
			thread.IsBackground = true;
			thread.Start();
		}

		// 한 프레임의 바이트 (종류, 길이, JSON 본문)
		public static byte[] MakePacket(char kind, object payload)
		{
			return Frame(kind, Encoding.UTF8.GetBytes(JsonMapper.ToJson(payload)));
		}

		public void Send(char kind, byte[] payload)
		{
			Socket s = this.socket;
			if (s == null || this.closed)
			{
				GameLog.Trace("socket not connected: '" + kind + "'");
				return;
			}
			try
			{
				lock (this.sendLock)
				{
					s.Send(Frame(kind, payload));
				}
			}
			catch (Exception ex)
			{
				GameLog.Trace("socket send failed: " + ex.Message);
			}
		}

		public void Send(char kind, object payload)
		{
			this.Send(kind, Encoding.UTF8.GetBytes(JsonMapper.ToJson(payload)));
		}

		public byte GetByte(int offset)
		{
			return this.buffer[offset];
		}

		public int ReadInt(int offset)
		{
			return BitConverter.ToInt32(this.buffer.GetRange(offset, 4).ToArray(), 0);
		}

		// 버퍼의 offset 부터 length 바이트 (JSON) 를 T 로 읽는다 (읽지 못하면 null)
		public T Parse<T>(int offset, int length) where T : class
		{
			try
			{
				return JsonMapper.ToObject<T>(Encoding.UTF8.GetString(this.buffer.GetRange(offset, length).ToArray()));
			}
			catch (Exception ex)
			{
				GameLog.Trace("socket parse failed: " + ex.Message);
				return null;
			}
		}

		public byte[] Decrypt(ICryptoTransform transform, int offset, int length)
		{
			byte[] data = this.buffer.GetRange(offset, length).ToArray();
			try
			{
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
			catch (CryptographicException)
			{
				return new byte[0];
			}
		}

		// 다 읽은 앞의 count 바이트를 버린다
		public void Consume(int count)
		{
			this.buffer.RemoveRange(0, Math.Min(count, this.buffer.Count));
		}

		// 풀어 낸 프레임을 버퍼 앞에 넣는다
		public void Prepend(byte[] data)
		{
			this.buffer.InsertRange(0, data);
		}

		public void Close()
		{
			this.closed = true;
			Socket s = this.socket;
			this.socket = null;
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

		private static byte[] Frame(char kind, byte[] body)
		{
			byte[] frame = new byte[5 + body.Length];
			frame[0] = (byte)kind;
			Buffer.BlockCopy(BitConverter.GetBytes(body.Length), 0, frame, 1, 4);
			Buffer.BlockCopy(body, 0, frame, 5, body.Length);
			return frame;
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

		// 백그라운드 스레드: 받은 바이트를 메인 스레드에서 버퍼에 붙이고 콜백을 부른다
		private void Read(Socket s, A.YO pump, Action<SocketClient, SocketEvent, string> callback)
		{
			string reason = null;
			try
			{
				byte[] chunk = new byte[8192];
				int read;
				while ((read = s.Receive(chunk)) > 0)
				{
					byte[] data = new byte[read];
					Buffer.BlockCopy(chunk, 0, data, 0, read);
					pump.B(delegate
					{
						if (this.closed)
						{
							return;
						}
						this.buffer.AddRange(data);
						callback(this, SocketEvent.DataReceived, null);
					});
				}
			}
			catch (Exception ex)
			{
				reason = ex.Message;
			}
			pump.B(delegate
			{
				if (!this.closed)
				{
					this.closed = true;
					callback(this, SocketEvent.Disconnected, reason ?? "Remote host disconnect.");
				}
			});
		}
	}
}
