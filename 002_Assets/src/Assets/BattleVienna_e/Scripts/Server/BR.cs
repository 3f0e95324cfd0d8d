using System;
using GameCore;

namespace A
{
	/// <summary>
	/// 서버 주소와 설정, 그리고 소켓 위의 채널/귓속말/방 메시지.
	/// <para>ann: 소켓 주소 (NetworkManager 가 접속한다), anp: HTTP API 의 기본 주소 (QP 가 경로를 붙인다).
	/// MainLoadingScene_dev 가 개발 서버를 고르면 둘 다 바뀐다.</para>
	/// <para>메시지는 NetworkManager 의 소켓으로 보낸다: 채널 입장/퇴장 'C', 귓속말(PQ) 'P', 방 메시지(QQ) 'R'.
	/// 서버에서 온 'P' 는 DataReceived, 'R' 은 E 이벤트로 알린다.</para>
	/// </summary>
	public sealed class BR
	{
		public static string ann = "http://localhost:7001/";
		public static string anp = "http://localhost:7000/sqnd/";

		private static readonly BR singleton = new BR();
		private static bool enabled;

		// 실시간 아레나 방에서 상대를 기다리는 시간 (초): 지나면 보통 아레나 상대를 찾는다 (ArenaRealTimeController)
		public const int TIME_OUT = 10;

		// 방 메시지 (보스 초대 방, 실시간 아레나 방)
		[GameData]
		public sealed class QQ
		{
			public string stage;
			public string battle_id;
			public string type;
			public string user_seq;
		}

		// 귓속말 (한 사용자에게 보내는 메시지)
		[GameData]
		public sealed class PQ
		{
			public string from;
			public string to;
			public string message;
			public string type;
		}

		public delegate void roomMessageEventHandler(QQ message);
		public delegate void privateMessageEventHandler(PQ message);

		public event roomMessageEventHandler E;
		public event privateMessageEventHandler DataReceived;

		private BR()
		{
		}

		public static BR instance()
		{
			return singleton;
		}

		public static BR gbk()
		{
			return singleton;
		}

		// 소켓 메시지(채널, 귓속말, 방 메시지)를 쓸지 정한다. 쓰지 않으면 보내지 않는다
		public static void B(bool enable)
		{
			enabled = enable;
		}

		// 결제가 허용된 사용자인가 (로그인 정보의 CHARGE_ENABLE)
		public static bool gbl()
		{
			UserLoginInfo login = global::MainDataManager.GetEquipCharManager() == null ? null : global::MainDataManager.GetEquipCharManager().gmq();
			return login != null && !string.IsNullOrEmpty(login.CHARGE_ENABLE);
		}

		// LINE 으로 로그인하는 빌드인가
		public static bool isLineBuild()
		{
			return global::BuildConfig.UseSdkLogin;
		}

		// 채널에 들어간다
		public void B(string channel)
		{
			if (enabled)
			{
				NetworkManager.GetSocket().ChannelEnter(channel);
			}
		}

		// 채널에서 나온다
		public void C(string channel)
		{
			if (enabled)
			{
				NetworkManager.GetSocket().ChannelLeave(channel);
			}
		}

		// 귓속말을 보낸다
		public void C(PQ message)
		{
			if (enabled)
			{
				NetworkManager.GetSocket().Send<PQ>(message);
			}
		}

		public void sendDataToPlayer(PQ message)
		{
			C(message);
		}

		// 방 메시지를 보낸다
		public void SendMessage(QQ message)
		{
			if (enabled)
			{
				NetworkManager.GetSocket().Send<QQ>(message);
			}
		}

		internal void OnPrivateMessage(PQ message)
		{
			if (message != null && DataReceived != null)
			{
				DataReceived(message);
			}
		}

		internal void OnRoomMessage(QQ message)
		{
			if (message != null && E != null)
			{
				E(message);
			}
		}

		// 실시간 전투 서버에 알리는 인증 토큰: 로그인이 준 세션의 UUID (HTTP API 가 보내는 uuid 와 같다)
		public static string gbh()
		{
			return NetworkManager.GetUUID();
		}
	}
}
