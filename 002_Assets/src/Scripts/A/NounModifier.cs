/*
 * Client side of a framed socket protocol in which each frame is a one-byte head character, a
 * four-byte length at offset 1 and a payload from offset 5. Connect stores the auth request and
 * opens a SocketClient whose events go to a per-call ConnectContext. On Connected, SendKey sends a
 * fresh RSA-wrapped AES key. OnReceive then answers the '0' server info with the encrypted auth
 * request and reports CONNECTED once the 'A' reply fills the static session fields. Later frames,
 * unwrapped from 'X' when encrypted, feed the chat, battle, whisper and notify events. All state
 * lives on one private singleton.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace GameCore
{
	using UnityEngine;
	
	public sealed class SocketManager
	{
		private SocketClient socketClient;
		/// <summary>
		/// Set from the '0' server info and used as the AES IV in both directions; it must be 16
		/// bytes.
		/// </summary>
		private byte[] iv;
		/// <summary>
		/// Held from Connect until it is sent on receipt of the '0' frame, then cleared.
		/// </summary>
		private AuthRequest pendingAuth;
		/// <summary>
		/// Random 16-byte AES-128 key made in SendKey; it must exist before any 'X' or '0' frame is
		/// handled.
		/// </summary>
		private byte[] aesKey;
		private ChatMessageHandler chatHandler;
		private BattleMessageHandler battleHandler;
		private WhisperMessageHandler whisperHandler;
		private NotifyMessageHandler notifyHandler;
	
		/// <summary>
		/// Host that Connect dials, read at the moment of the call.
		/// </summary>
		public static string socketHost = string.Empty;
		public static readonly string defaultHost = string.Empty;
		public static string serverUrl = string.Empty;
		
		/// <summary>
		/// Split from the comma-separated BATTLE_HOSTNAME, so "a,b" gives two entries;
		/// battlePortCount changes only together with it.
		/// </summary>
		public static string[] battleHosts = null;
		public static int battlePortCount = 1;
		
		/// <summary>
		/// These defaults stay unless the server info carries a nonzero value.
		/// </summary>
		public static float socketWaitTime = 300f;
		public static float socketAliveInterval = 60f;
		public static int arenaRealtimeWaitSec = 4;
		
		private static readonly SocketManager instance = new SocketManager();
		private static long userSeq = 0L;
		private static string uuid = string.Empty;
		private static string checksum = string.Empty;
		private static bool isWithdrawn = false;
		private static string channel = "1"; // 채널 구분
		private static bool chargeEnabled = false;
		
		private SocketManager()
		{
		}

		/// <summary>
		/// Custom accessors keep each handler chain in a field that OnReceive invokes directly.
		/// </summary>
		public event ChatMessageHandler ChatReceived
		{
			add
			{
				this.chatHandler = (ChatMessageHandler)Delegate.Combine(this.chatHandler, value);
			}
			remove
			{
				this.chatHandler = (ChatMessageHandler)Delegate.Remove(this.chatHandler, value);
			}
		}
		
		public event BattleMessageHandler BattleReceived
		{
			add
			{
				this.battleHandler = (BattleMessageHandler)Delegate.Combine(this.battleHandler, value);
			}
			remove
			{
				this.battleHandler = (BattleMessageHandler)Delegate.Remove(this.battleHandler, value);
			}
		}
		
		public event WhisperMessageHandler WhisperReceived
		{
			add
			{
				this.whisperHandler = (WhisperMessageHandler)Delegate.Combine(this.whisperHandler, value);
			}
			remove
			{
				this.whisperHandler = (WhisperMessageHandler)Delegate.Remove(this.whisperHandler, value);
			}
		}
		
		public event NotifyMessageHandler NotifyReceived
		{
			add
			{
				this.notifyHandler = (NotifyMessageHandler)Delegate.Combine(this.notifyHandler, value);
			}
			remove
			{
				this.notifyHandler = (NotifyMessageHandler)Delegate.Remove(this.notifyHandler, value);
			}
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

		public static string GetChannel()
		{
			return channel;
		}

		public static bool IsWithdrawn()
		{
			return isWithdrawn;
		}

		public static bool IsLocalPushDisabled()
		{
			return !MainDataManager.instance.getLocalPushFlag();
		}
		/// <summary>
		/// Parses as many whole frames as the buffer holds. It returns when fewer than 5 header
		/// bytes or fewer than 5 + length bytes remain, so a partial frame waits for more data. For
		/// example, length 12 needs 17 buffered bytes, and 17 bytes are consumed after handling.
		/// </summary>
		private void OnReceive(SocketClient.SocketEvent socketEvent, string message, Action<ConnectResult, string> callback)
		{
			int length = 0;
			while (true)
			{
				if (this.socketClient == null)
				{
					return;
				}
				if (this.socketClient.Length < 5)
				{
					return;
				}
				length = this.socketClient.ReadInt(1);
				if (this.socketClient.Length < 5 + length)
				{
					return;
				}
				char cHead = Convert.ToChar(this.socketClient.GetByte(0));
				if (cHead == 'X')
				{
					// The payload is AES-128-CBC decrypted with aesKey and iv, and the plaintext
					// must itself be a whole frame whose length field equals its size minus 5. It
					// then replaces the encrypted frame at the buffer front, so the loop parses it
					// next. For example, a 21-byte plaintext must carry length 16.
					using (Aes aes = Aes.Create())
					{
						aes.KeySize = 128;
						aes.BlockSize = 128;
						aes.Key = this.aesKey;
						aes.IV = this.iv;
						aes.Mode = CipherMode.CBC;
						using (ICryptoTransform cryptoTransform = aes.CreateDecryptor())
						{
							byte[] decrypted = this.socketClient.Decrypt(cryptoTransform, 5, length);
							if (decrypted.Length < 5)
							{
								if (callback != null)
								{
									callback(ConnectResult.INVALID_ENCRYPTION, "Invalid encryption");
								}
								return;
							}
							int frameSize = BitConverter.ToInt32(decrypted, 1);
							if (decrypted.Length != frameSize + 5)
							{
								if (callback != null)
								{
									callback(ConnectResult.INVALID_ENCRYPTION, "Invalid encryption size");
								}
								return;
							}
							this.socketClient.Consume(length + 5);
							this.socketClient.Prepend(decrypted);
						}
					}
					continue;
				}
				if (cHead == 'E')
				{
					// Error frames end processing without consuming the frame; "Auth required"
					// maps to AUTH_REQUIRED and any other message to SERVER_ERROR.
					ErrorResponse errorResponse = this.socketClient.Parse<ErrorResponse>(5, length);
					if (errorResponse != null)
					{
						if (errorResponse.msg == "Auth required")
						{
							callback(ConnectResult.AUTH_REQUIRED, errorResponse.msg);
						}
						else
						{
							callback(ConnectResult.SERVER_ERROR, errorResponse.msg);
						}
					}
					else
					{
						callback(ConnectResult.INVALID_SERVER, "Invalid Error");
					}
					return;
				}
				if (cHead == '0')
				{
					// Rejects a missing body or an IV that does not decode to 16 bytes. Then it
					// overwrites the static host and timing settings, but only with non-empty or
					// nonzero values.
					ServerInfo serverInfo = this.socketClient.Parse<ServerInfo>(5, length);
					if (serverInfo == null)
					{
						callback(ConnectResult.INVALID_SERVER, "Invalid Server");
						return;
					}
					this.iv = Convert.FromBase64String(serverInfo.iv);
					if (this.iv.Length != 16)
					{
						callback(ConnectResult.INVALID_SERVER, "Invalid Server");
						return;
					}
					if (!string.IsNullOrEmpty(serverInfo.SERVER_URL))
					{
						serverUrl = serverInfo.SERVER_URL;
					}

					if (!string.IsNullOrEmpty(serverInfo.BATTLE_HOSTNAME))
					{
						battleHosts = serverInfo.BATTLE_HOSTNAME.Split(',');
						battlePortCount = serverInfo.BATTLE_PORT_CNT;
					}
						
					if (serverInfo.SOCKET_WAIT_TIME != 0)
					{
						socketWaitTime = (float)serverInfo.SOCKET_WAIT_TIME;
					}
					if (serverInfo.SOCKET_ALIVE_INTERVAL_SEC != 0)
					{
						socketAliveInterval = (float)serverInfo.SOCKET_ALIVE_INTERVAL_SEC;
					}
					if (serverInfo.ARENA_REALTIME_WAIT_SEC != 0)
					{
						arenaRealtimeWaitSec = serverInfo.ARENA_REALTIME_WAIT_SEC;
					}
					
					// Replies with the pending auth request packed as an 'A' frame, encrypted with
					// the new key and IV and sent inside an 'X' frame.
					using (Aes aes2 = Aes.Create())
					{
						aes2.KeySize = 128;
						aes2.BlockSize = 128;
						aes2.Key = this.aesKey;
						aes2.IV = this.iv;
						aes2.Mode = CipherMode.CBC;
						byte[] bytes = SocketClient.MakePacket('A', this.pendingAuth);
						using (ICryptoTransform cryptoTransform2 = aes2.CreateEncryptor())
						{
							byte[] encrypted = cryptoTransform2.TransformFinalBlock(bytes, 0, bytes.Length);
							this.socketClient.Send('X', encrypted);
						}
						this.pendingAuth = null;
					}
				}
				else if (cHead == 'A')
				{
					// An empty UUID fails auth; otherwise the session fields are stored before
					// addUData runs and CONNECTED is reported.
					A.UserLoginInfo authResponse = this.socketClient.Parse<A.UserLoginInfo>(5, length);
					if (authResponse == null)
					{
						callback(ConnectResult.AUTH_FAILED, "Invalid Server Auth");
						return;
					}
					if (string.IsNullOrEmpty(authResponse.UUID))
					{
						callback(ConnectResult.AUTH_FAILED, "Invalid Server Auth");
						return;
					}
					
					userSeq = authResponse.USER_SEQ;
					uuid = authResponse.UUID;
					checksum = authResponse.CHECKSUM;

					if (!string.IsNullOrEmpty(authResponse.CHANNEL))
					{
						channel = authResponse.CHANNEL;
					}

					// Any non-empty CHARGE_ENABLE enables charging; withdrawn needs IS_WITHDRAW ==
					// "Y" together with an empty WITHDRAW_AT.
					chargeEnabled = !string.IsNullOrEmpty(authResponse.CHARGE_ENABLE);
					isWithdrawn = (authResponse.IS_WITHDRAW == "Y" && string.IsNullOrEmpty(authResponse.WITHDRAW_AT));

					MainDataManager.instance.addUData();
					callback(ConnectResult.CONNECTED, null);
				}
				else if (cHead == 'M')
				{
					ChatMessage chatMessage = this.socketClient.Parse<ChatMessage>(5, length);
					if (chatMessage != null && instance.chatHandler != null)
					{
						instance.chatHandler(chatMessage);
					}
				}
				else if (cHead == 'C')
				{
					// The channel list is only logged, and only when a chat handler is registered.
					ChannelList channelList = this.socketClient.Parse<ChannelList>(5, length);
					if (channelList != null && instance.chatHandler != null)
					{
						foreach (string current in channelList.channels)
						{
							GameLog.Print(current);
						}
					}
				}
				else if (cHead == 'R')
				{
					BattleMessage battleMessage = this.socketClient.Parse<BattleMessage>(5, length);
					if (battleMessage != null && instance.battleHandler != null)
					{
						instance.battleHandler(battleMessage);
					}
				}
				else if (cHead == 'P')
				{
					WhisperMessage whisperMessage = this.socketClient.Parse<WhisperMessage>(5, length);
					if (whisperMessage != null && instance.whisperHandler != null)
					{
						instance.whisperHandler(whisperMessage);
					}
				}
				else if (cHead == 'Z')
				{
					NotifyMessage notifyMessage = this.socketClient.Parse<NotifyMessage>(5, length);
					if (notifyMessage != null && instance.notifyHandler != null)
					{
						instance.notifyHandler(notifyMessage);
					}
				}
				// Frames with unrecognized head characters are skipped here as well.
				this.socketClient.Consume(length + 5);
			}
		}
		/// <summary>
		/// Each call gets its own ConnectContext whose resultHandler wraps the caller's callback,
		/// so a non-CONNECTED result closes the socket first. The auth request waits on the
		/// singleton until the server info arrives.
		/// </summary>
		public static void Connect(AuthRequest authRequest, Action<ConnectResult, string> callback)
		{
			SocketManager.ConnectContext context = new SocketManager.ConnectContext();
			context.callback = callback;

			string text = socketHost;
			    
			instance.pendingAuth = authRequest;
			context.resultHandler = new Action<ConnectResult, string>(context.OnResult);
			GameLog.Print("::::::::::::: socketHost : " + text);
			SocketClient.Connect(text, new Action<SocketClient, SocketClient.SocketEvent, string>(context.OnSocketEvent));
		}
		/// <summary>
		/// With bDestoryObject it calls DestroyBomberMan when MainDataManager exists, even when
		/// there is no client. It then closes and drops the client; a later call finds it null and
		/// returns.
		/// </summary>
		public static void Disconnect(bool bDestoryObject)
		{
			if (bDestoryObject)
			{
				if (MainDataManager.instance != null)
				{
					MainDataManager.instance.DestroyBomberMan();
				}
			}
			if (instance.socketClient == null)
			{
				return;
			}
			instance.socketClient.Close();
			instance.socketClient = null;
		}
		/// <summary>
		/// Needs socketClient already set. The 16-byte key is RSA-encrypted with PKCS#1 v1.5
		/// padding (fOAEP false) using the certificate's public key, and is sent as a 'K' frame
		/// after one zero byte.
		/// </summary>
		public void SendKey()
		{
			using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
			{
				byte[] key = new byte[16];
				randomNumberGenerator.GetBytes(key);
				this.aesKey = key;
				X509Certificate2 x509Certificate = new X509Certificate2(ServerCertificate.Data);
				RSACryptoServiceProvider rSACryptoServiceProvider = x509Certificate.PublicKey.Key as RSACryptoServiceProvider;

				byte[] encryptedKey = rSACryptoServiceProvider.Encrypt(key, false);
				byte[] packet = new byte[1 + encryptedKey.Length];

				packet[0] = 0;
				Buffer.BlockCopy(encryptedKey, 0, packet, 1, encryptedKey.Length);
				this.socketClient.Send('K', packet);
			}
		}
		public static SocketManager GetInstance()
		{
			return instance;
		}
		/// <summary>
		/// Channel commands go out as 'C' frames and are dropped when there is no client.
		/// </summary>
		public void RequestChannels()
		{
			ChannelCommand command = new ChannelCommand();
			command.command = "channels";
			command.arg = string.Empty;
			if (this.socketClient != null)
			{
				this.socketClient.Send('C', command);
			}
		}
		public void Subscribe(string text)
		{
			ChannelCommand command = new ChannelCommand();
			command.command = "subscribe";
			command.arg = text;
			if (this.socketClient == null)
			{
				GameLog.Print("##############################################");
				GameLog.Print(" SOCKET CLIENT IS NULL@!!!!!!!!!!!!!!!!!!!!!!");
				GameLog.Print("##############################################");
			}
			else
			{
				this.socketClient.Send('C', command);
			}
		}
		public void Unsubscribe(string text)
		{
			ChannelCommand command = new ChannelCommand();
			command.command = "unsubscribe";
			command.arg = text;
			if (this.socketClient != null)
			{
				this.socketClient.Send('C', command);
			}
		}
		/// <summary>
		/// Packed once into the 'A' frame during the handshake.
		/// </summary>
		[GameData]
		public sealed class AuthRequest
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
		public sealed class ChatMessage
		{
			public string message;
			public string type;
			public string hero_idx;
			public string item_idx;
			public string rank;
			public string user_seq;
			public string channel = string.Empty;
		}
		[GameData]
		public sealed class WhisperMessage
		{
			public string from;
			public string to;
			public string message;
			public string type;
		}
		[GameData]
		public sealed class BattleMessage
		{
			public string stage;
			public string battle_id;
			public string type;
			public string user_seq;
		}
		[GameData]
		public sealed class ChannelList
		{
			public string[] channels;
		}
		[GameData]
		public sealed class ChannelCommand
		{
			public string command;
			public string arg;
		}
		[GameData]
		public sealed class NotifyMessage
		{
			public int id;
		}
		/// <summary>
		/// Payload of 'E' frames; msg decides between AUTH_REQUIRED and SERVER_ERROR.
		/// </summary>
		public sealed class ErrorResponse : BaseResponse
		{
			public string msg;
		}
		/// <summary>
		/// Payload of '0' frames; iv is Base64 and must decode to 16 bytes.
		/// </summary>
		public sealed class ServerInfo : BaseResponse
		{
			public string iv;
			public string SERVER_URL;
			public string BATTLE_HOSTNAME;
			public int BATTLE_PORT_CNT;
			public int BATTLE_PORT;
			public int SOCKET_WAIT_TIME;
			public int SOCKET_ALIVE_INTERVAL_SEC;
			public int ARENA_REALTIME_WAIT_SEC;
		}
		/// <summary>
		/// Results handed to the Connect callback; CONNECTED follows a valid 'A' reply.
		/// </summary>
		public enum ConnectResult
		{
			CONNECTED,
			CONNECT_FAILED,
			DISCONNECTED_IN_INITIALIZE,
			DISCONNECTED_BY_SERVER,
			DISCONNECTED_BY_TIMEOUT,
			SERVER_ERROR,
			INVALID_SERVER,
			INVALID_ENCRYPTION,
			AUTH_FAILED,
			AUTH_REQUIRED,
			NONE
		}
		
		public delegate void ChatMessageHandler(ChatMessage message);
		public delegate void BattleMessageHandler(BattleMessage message);
		public delegate void WhisperMessageHandler(WhisperMessage message);
		public delegate void NotifyMessageHandler(NotifyMessage message);
		
		/// <summary>
		/// Binds the callback of one Connect call to the socket's events.
		/// </summary>
		private sealed class ConnectContext
		{
			public Action<ConnectResult, string> callback;
			public Action<ConnectResult, string> resultHandler;

			/// <summary>
			/// Any failure closes and clears the shared client before the caller is told, so the
			/// caller never sees an open socket after a failure.
			/// </summary>
			public void OnResult(ConnectResult result, string message)
			{
				if (result != ConnectResult.CONNECTED)
				{
					if (SocketManager.instance.socketClient != null)
					{
						SocketManager.instance.socketClient.Close();
						SocketManager.instance.socketClient = null;
					}
				}
				this.callback.Invoke(result, message);
			}
			
			public void OnSocketEvent(SocketClient client, SocketClient.SocketEvent socketEvent, string message)
			{
				// The client must be stored before SendKey, which sends through it.
				if (socketEvent == SocketClient.SocketEvent.Connected)
				{
					SocketManager.instance.socketClient = client;
					SocketManager.instance.SendKey();
					return;
				}
				if (socketEvent == SocketClient.SocketEvent.DataReceived)
				{
					SocketManager.instance.OnReceive(socketEvent, message, this.resultHandler);
					return;
				}
				if (socketEvent == SocketClient.SocketEvent.Disconnected)
				{
					// A disconnect maps to DISCONNECTED_IN_INITIALIZE with a translated message.
					// Timeouts keep the socket's message, and any other event becomes
					// CONNECT_FAILED.
					this.resultHandler(ConnectResult.DISCONNECTED_IN_INITIALIZE, Localizer.Translate("접속 끊김"));
					return;
				}
				if (socketEvent == SocketClient.SocketEvent.Timeout)
				{
					this.resultHandler(ConnectResult.DISCONNECTED_BY_TIMEOUT, message);
					return;
				}
				this.resultHandler(ConnectResult.CONNECT_FAILED, message);
			}
		}
	}
}
