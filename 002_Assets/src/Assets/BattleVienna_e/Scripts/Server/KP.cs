using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// 여러 서버 요청을 묶어서 보내는 로더.
	/// <para>D(경로, 콜백) 는 게임 서버의 경로를, C(이름, 콜백) 는 마스터 데이터 표(이름의 표를 현재 언어로,
	/// 경로 "resource/" + 이름, 파라미터 lang_type)를 더한다. B(완료 콜백) 는 더한 순서대로 하나씩 보내고,
	/// 각 응답 텍스트를 그 콜백에 넘긴 뒤, 모두 응답하면 완료 콜백을 부른다 (실패가 있었으면 false).</para>
	/// </summary>
	public sealed class KP
	{
		private sealed class Entry
		{
			public QP request;
			public Action<string> callback;
		}

		private readonly List<Entry> entries = new List<Entry>();

		// 마스터 데이터 표
		public void C(string name, Action<string> callback)
		{
			Add(QP.Resource(name), callback);
		}

		// 게임 서버 경로
		public void D(string path, Action<string> callback)
		{
			Add(new QP(path), callback);
		}

		public void B(Action<bool> onDone)
		{
			Next(0, true, onDone);
		}

		// A.GlobalData 이 부르는 이름들 (ResourceLoader): AddResList 는 C, AddWebList 는 D, Start 는 B
		public void AddResList(string name, Action<string> callback)
		{
			C(name, callback);
		}

		public void AddWebList(string path, Action<string> callback)
		{
			D(path, callback);
		}

		public void Start(Action<bool> onDone)
		{
			B(onDone);
		}

		private void Add(QP request, Action<string> callback)
		{
			Entry entry = new Entry();
			entry.request = request;
			entry.callback = callback;
			entries.Add(entry);
		}

		private void Next(int index, bool ok, Action<bool> onDone)
		{
			if (index >= entries.Count)
			{
				if (onDone != null)
				{
					onDone(ok);
				}
				return;
			}
			Entry entry = entries[index];
			entry.request.B(new YO.VO(delegate(string text)
			{
				if (entry.callback != null)
				{
					entry.callback(text);
				}
				Next(index + 1, ok, onDone);
			}), delegate(string error)
			{
				Next(index + 1, false, onDone);
			});
		}
	}
}
