using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// 서버 요청(QP, KP)의 응답을 게임의 메인 스레드로 넘겨주는 객체.
	/// HTTP 응답은 다른 스레드에서 도착하므로 여기에 쌓아 두었다가 매 프레임 Update에서 콜백을 실행한다.
	/// </summary>
	public sealed class YO : MonoBehaviour
	{
		// 응답 본문(텍스트)을 받는 콜백
		public delegate void VO(string text);

		private static YO instance;

		// 보냈으나 응답이 아직 예약되지 않은 요청의 수 (QP 가 세고, 호스트는 프레임 사이에 응답을 기다릴 수 있다)
		public static int Waiting;
		private readonly Queue<Action> pending = new Queue<Action>();

		public static YO alf
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("YO");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<YO>();
				}
				return instance;
			}
		}

		// 응답 처리 객체를 준비한다 (씬 시작 시 호출)
		public void B()
		{
			GameLog.Trace("server: " + BR.anp);
		}

		// 다른 스레드에서 도착한 응답을 메인 스레드에서 실행하도록 예약한다
		public void B(Action action)
		{
			lock (pending)
			{
				pending.Enqueue(action);
			}
		}

		private void Update()
		{
			while (true)
			{
				Action action;
				lock (pending)
				{
					if (pending.Count == 0)
					{
						return;
					}
					action = pending.Dequeue();
				}
				try
				{
					action();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
		}
	}
}
