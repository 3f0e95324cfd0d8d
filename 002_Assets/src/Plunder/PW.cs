/*
 * Keeps league state (listeners, friend ranking, a log list, left-reward info and the season
 * reward table) and wraps the league paths. Most fetches pass QP.B<string> a request object that
 * holds the caller's callback and this PW. The raw JSON then goes to a shared handler:
 * HandleRanking for rankings and targets, HandleLogs for all three log lists, or
 * HandleFriendRanking and HandleLeagueReward. Listeners are registered with a CW type and a
 * GameObject owner, and B(BW) notifies them through the CW of the same value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class PW : FU
	{
		private List<PW.Listener> listeners;

		private List<ANB> friendRanking;

		/// <summary>
		/// leftRewardInfo, leftRewardReceivedAt and hasLeftRewardInfo are set together by B(VLB);
		/// the flag stays false until the first call.
		/// </summary>
		private VLB leftRewardInfo;

		private DateTime leftRewardReceivedAt;

		private bool hasLeftRewardInfo;

		private List<CLB> logs;

		public PW()
		{
			this.listeners = new List<PW.Listener>();
		}

		public void B(Action callback)
		{
			// The anonymous method matches FW, so this runs through RequestLeagueReward, and the
			// callback runs after leagueRewards has been replaced.
			this.B(delegate(List<LeagueRewardInfo> list) { this.leagueRewards = list; callback.Invoke(); });
		}

		/// <summary>
		/// Calls each listener whose Type matches. Listeners whose Owner is null are collected and
		/// removed after the loop; under Unity's equality, a destroyed GameObject also counts as
		/// null. Removal waits because changing the list inside foreach would throw. Example: with
		/// (B, alive), (C, alive) and (B, destroyed), Notify(CW.B) calls the first and removes the
		/// third.
		/// </summary>
		private void Notify(PW.CW type)
		{
			List<PW.Listener> list = new List<PW.Listener>();
			foreach (PW.Listener listener in this.listeners)
			{
				if (listener.Owner == null)
				{
					list.Add(listener);
				}
				else if (type == listener.Type)
				{
					listener.Callback.Invoke();
				}
			}
			foreach (PW.Listener item in list)
			{
				this.listeners.Remove(item);
			}
		}

		public void B(PW.BW state)
		{
			// BW.B raises CW.B and BW.C raises CW.C; any other value raises nothing.
			if (state == PW.BW.B)
			{
				this.Notify(PW.CW.B);
			}
			if (state == PW.BW.C)
			{
				this.Notify(PW.CW.C);
			}
		}

		/// <summary>
		/// There is no duplicate check, so registering the same callback twice calls it twice per
		/// event.
		/// </summary>
		public void B(PW.CW type, GameObject owner, PW.DW callback)
		{
			PW.Listener listener = new PW.Listener();
			listener.Callback = callback;
			listener.Type = type;
			listener.Owner = owner;
			this.listeners.Add(listener);
		}

		public void B(string type, int page, PW.HW callback)
		{
			this.RequestRanking(type, page, callback);
		}

		private void RequestRanking(string type, int page, PW.HW callback)
		{
			RankingRequest request = new RankingRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/ranking_list");
			qp.C("type", type);
			qp.B("page", page);
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		/// <summary>
		/// Shared by the ranking and target-list requests. A null callback is allowed, and the
		/// parsed ZNB is then dropped.
		/// </summary>
		private void HandleRanking(string json, PW.HW callback)
		{
			ZNB arg = LitJson2.JsonMapper.ToObject<ZNB>(json);
			if (callback != null)
			{
				callback.Invoke(arg);
			}
		}

		public void B(PW.HW callback)
		{
			TargetListRequest request = new TargetListRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/plunder_target_list");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		public void B(PW.EW callback)
		{
			FriendRankingRequest request = new FriendRankingRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/fr_ranking_list");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		public void C(PW.EW callback)
		{
			this.RefreshFriendRanking(callback);
		}

		private void RefreshFriendRanking(PW.EW callback)
		{
		}

		/// <summary>
		/// Caches the parsed list in friendRanking before handing that same list to the callback.
		/// </summary>
		private void HandleFriendRanking(string json, PW.EW callback)
		{
			this.friendRanking = LitJson2.JsonMapper.ToObject<List<ANB>>(json);
			if (callback != null)
			{
				callback.Invoke(this.friendRanking);
			}
		}

		public void B(PW.GW callback)
		{
			this.RequestDefenceLogs(callback);
		}

		private void RequestDefenceLogs(PW.GW callback)
		{
			DefenceLogRequest request = new DefenceLogRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/defence_log_list");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		/// <summary>
		/// Parses a new list on each call and caches nothing, so B() returns only what
		/// B(List&lt;CLB&gt;) stored.
		/// </summary>
		private void HandleLogs(string json, PW.GW callback)
		{
			List<CLB> list = LitJson2.JsonMapper.ToObject<List<CLB>>(json);
			if (callback != null)
			{
				callback.Invoke(list);
			}
		}

		public void D(PW.GW callback)
		{
			this.RequestDefenceLogs2(callback);
		}

		private void RequestDefenceLogs2(PW.GW callback)
		{
			DefenceLog2Request request = new DefenceLog2Request();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/defence_log_list2");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		public void G(PW.GW callback)
		{
			this.RequestAttackLogs(callback);
		}

		private void RequestAttackLogs(PW.GW callback)
		{
			AttackLogRequest request = new AttackLogRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/attack_log_list");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		/// <summary>
		/// Stores a list given by the caller; none of the log fetches write this field.
		/// </summary>
		public void B(List<CLB> list)
		{
			this.logs = list;
		}

		public List<CLB> B()
		{
			return this.logs;
		}

		public void B(PW.FW callback)
		{
			this.RequestLeagueReward(callback);
		}

		private void RequestLeagueReward(PW.FW callback)
		{
			LeagueRewardRequest request = new LeagueRewardRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("league/league_reward");
			qp.B<string>(new Action<string>(request.OnResponse), 5, null);
		}

		private void HandleLeagueReward(string json, PW.FW callback)
		{
			List<LeagueRewardInfo> list = LitJson2.JsonMapper.ToObject<List<LeagueRewardInfo>>(json);
			if (callback != null)
			{
				callback.Invoke(list);
			}
		}

		/// <summary>
		/// Typed overloads hand the caller's callback straight to QP.B&lt;T&gt;, with the same 5 as
		/// the raw fetches.
		/// </summary>
		public void B(Action<Dictionary<string, PLB>> callback)
		{
			QP qp = new QP("league/user_league_info");
			qp.B<Dictionary<string, PLB>>(callback, 5, null);
		}

		public void B(Action<VLB> callback)
		{
			QP qp = new QP("league/get_left_reward_at");
			qp.B<VLB>(callback, 5, null);
		}

		public void B(VLB info)
		{
			this.leftRewardInfo = info;
			// DateTime.Now is the local clock; gfb returns this stamp.
			this.leftRewardReceivedAt = DateTime.Now;
			this.hasLeftRewardInfo = true;
		}

		public VLB gez()
		{
			return this.leftRewardInfo;
		}

		/// <summary>
		/// Reads leftRewardInfo directly, so call it only after gfc returns true.
		/// </summary>
		public int gfa()
		{
			return this.leftRewardInfo.INT_VALUE;
		}

		public DateTime gfb()
		{
			return this.leftRewardReceivedAt;
		}

		public bool gfc()
		{
			return this.hasLeftRewardInfo;
		}

		public delegate void DW();

		/// <summary>
		/// Owner ties the listener's lifetime to a GameObject; see Notify.
		/// </summary>
		private sealed class Listener
		{
			public PW.CW Type;

			public PW.DW Callback;

			public GameObject Owner;
		}

		public delegate void EW(List<ANB> list);

		public delegate void FW(List<LeagueRewardInfo> list);

		public delegate void GW(List<CLB> list);

		public delegate void HW(ZNB list);

		/// <summary>
		/// RankingRequest and TargetListRequest differ only in which fetch creates them, and both
		/// end in HandleRanking.
		/// </summary>
		private sealed class RankingRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleRanking(json, this.callback);
			}

			internal PW.HW callback;

			internal PW owner;
		}

		private sealed class TargetListRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleRanking(json, this.callback);
			}

			internal PW.HW callback;

			internal PW owner;
		}

		private sealed class FriendRankingRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleFriendRanking(json, this.callback);
			}

			internal PW.EW callback;

			internal PW owner;
		}

		private sealed class DefenceLogRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleLogs(json, this.callback);
			}

			internal PW.GW callback;

			internal PW owner;
		}

		private sealed class DefenceLog2Request
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleLogs(json, this.callback);
			}

			internal PW.GW callback;

			internal PW owner;
		}

		private sealed class AttackLogRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleLogs(json, this.callback);
			}

			internal PW.GW callback;

			internal PW owner;
		}

		private sealed class LeagueRewardRequest
		{
			internal void OnResponse(string json)
			{
				this.owner.HandleLeagueReward(json, this.callback);
			}

			internal PW.FW callback;

			internal PW owner;
		}

		/// <summary>
		/// B is 0 and C is 1; B(BW) maps each to the CW with the same value.
		/// </summary>
		public enum BW
		{
			B,
			C = 1
		}

		public enum CW
		{
			B,
			C = 1
		}

		// 리그 (league): 시즌 보상 표 (league/league_reward). 데이터를 읽을 때 (B(Action)) 받아 두고, 보상 화면
		// (LeagueRewardController) 이 읽는다
		private List<LeagueRewardInfo> leagueRewards = new List<LeagueRewardInfo>();

		/// <summary>
		/// Returns the field itself rather than a copy; it stays empty until B(Action) has loaded
		/// it.
		/// </summary>
		public List<LeagueRewardInfo> LEAGUE_REWARD()
		{
			return this.leagueRewards;
		}
	}
}
