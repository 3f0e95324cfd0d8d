using System;
using System.Collections.Generic;
using UnityEngine;

// 로비에 보여 줄 사용자 데이터 (방어 팀)와, 그것이 바뀔 때 알림을 받을 곳들
public class UserDataMng
{
	public enum METHOD
	{
		TEAM_SETTING_UPDATE		// 방어 팀 설정이 바뀌었다
	}

	private class Listener
	{
		public GameObject owner;
		public Action callback;
	}

	private readonly Dictionary<METHOD, List<Listener>> listeners = new Dictionary<METHOD, List<Listener>>();
	private List<UnitInfo> defensiveTeam = new List<UnitInfo>();

	// owner 가 살아 있는 동안 method 가 일어나면 callback 을 부른다
	public void AddEventListener(METHOD method, GameObject owner, Action callback)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(method, out list))
		{
			list = new List<Listener>();
			listeners.Add(method, list);
		}
		list.Add(new Listener { owner = owner, callback = callback });
	}

	public List<UnitInfo> GetDefensiveTeam()
	{
		return defensiveTeam;
	}

	// 방어 팀을 바꾸고 TEAM_SETTING_UPDATE 를 알린다
	public void SetDefensiveTeam(List<UnitInfo> team)
	{
		defensiveTeam = team ?? new List<UnitInfo>();
		Dispatch(METHOD.TEAM_SETTING_UPDATE);
	}

	private void Dispatch(METHOD method)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(method, out list))
		{
			return;
		}
		list.RemoveAll(l => l.owner == null);
		foreach (Listener l in list.ToArray())
		{
			l.callback();
		}
	}
}
