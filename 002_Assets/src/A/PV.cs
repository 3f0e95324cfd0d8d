/*
 * Holds the player's guild state (guild skills, current guild info and a received-invite count)
 * and wraps each guild path in a QP call that hands the caller's callback to it. Startup runs as a
 * chain. B(Action) stores the ready callback, and B(Action<List<FNB>>) fetches skills into
 * B(List<FNB>). That step fetches guild info into HandleGuildInfo, which fires the ready callback
 * when a guild with a nonzero GUILD_SEQ is present. Otherwise B() fetches the invite list and
 * HandleInviteList fires it. Every path clears the ready callback right after invoking it, so one
 * B(Action) fires it at most once. In this file, parameters go to the QP through B for numbers and
 * through C for strings.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class PV : FU
	{
		/// <summary>
		/// Set by B(Action) and set back to null right after it runs in HandleGuildInfo, C(string)
		/// or HandleInviteList; null means no startup is waiting.
		/// </summary>
		private Action guildReadyCallback;

		/// <summary>
		/// Last guild info stored by HandleGuildInfo, C(string), setGuildInfo or B(DNB); gep
		/// returns it as is, so it may be null.
		/// </summary>
		private DNB guildInfo;

		/// <summary>
		/// Written by both invite response classes and zeroed by GuildBadgeOff on GUILD_REG; geq
		/// reads it.
		/// </summary>
		private int inviteCount;

		/// <summary>
		/// Starts as an empty list, so C() returns 0 and B(int) returns null before any skill list
		/// arrives.
		/// </summary>
		private List<FNB> guildSkills = new List<FNB>();

		public void B(Action callback)
		{
			this.guildReadyCallback = callback;
			// The method group binds to B(List<FNB>), so the skill fetch comes first and its
			// handler starts the guild-info fetch; the ready callback therefore waits on both.
			this.B(new Action<List<FNB>>(this.B));
		}

		public void B(Action<List<FNB>> callback)
		{
			QP qp = new QP("guild/guild_skill");
			qp.C<List<FNB>>(callback, null);
		}

		public void B(Action<DNB> callback)
		{
			QP qp = new QP("guild/guild_info");
			qp.C<DNB>(callback, null);
		}

		public void B(long guildSeq, Action<DNB> callback)
		{
			QP qp = new QP("guild/guild_info2");
			qp.B("guild_seq", guildSeq);
			qp.C<DNB>(callback, null);
		}

		public void B(List<FNB> skills)
		{
			this.guildSkills = skills;
			// Second step of the startup chain: the skills are stored before the guild-info fetch
			// is started with HandleGuildInfo as its handler.
			this.B(new Action<DNB>(this.HandleGuildInfo));
		}

		/// <summary>
		/// Replaces the skill list with a JSON array parsed by LitJson; unlike B(List&lt;FNB&gt;)
		/// it starts no further step.
		/// </summary>
		public void B(string json)
		{
			List<FNB> list = LitJson2.JsonMapper.ToObject<List<FNB>>(json);
			this.guildSkills = list;
		}

		/// <summary>
		/// Same checks as HandleGuildInfo, except that with no guild (null or GUILD_SEQ 0) it calls
		/// B() even when no ready callback is waiting.
		/// </summary>
		public void C(string json)
		{
			DNB dnb = LitJson2.JsonMapper.ToObject<DNB>(json);
			this.guildInfo = dnb;
			if (dnb != null && dnb.GUILD_SEQ > 0L)
			{
				// Only a positive GUILD_SEQ is passed to SaveContent, as "G_" plus the number; for
				// example 42 gives "G_42".
				global::MainDataManager.instance.SaveContent("G_" + dnb.GUILD_SEQ);
			}
			if (dnb != null && dnb.GUILD_SEQ != 0L)
			{
				if (this.guildReadyCallback != null)
				{
					this.guildReadyCallback.Invoke();
					this.guildReadyCallback = null;
				}
			}
			else
			{
				this.B();
			}
		}

		/// <summary>
		/// A non-null guild with GUILD_SEQ other than 0 ends the chain here; a negative value still
		/// counts as a guild but is not saved. With no guild, the invite list is loaded first, and
		/// only while a ready callback is pending.
		/// </summary>
		private void HandleGuildInfo(DNB guild)
		{
			this.guildInfo = guild;
			if (guild != null && guild.GUILD_SEQ > 0L)
			{
				global::MainDataManager.instance.SaveContent("G_" + guild.GUILD_SEQ);
			}
			if (this.guildReadyCallback != null)
			{
				if (guild != null && guild.GUILD_SEQ != 0L)
				{
					this.guildReadyCallback.Invoke();
					this.guildReadyCallback = null;
				}
				else
				{
					this.B();
				}
			}
		}

		/// <summary>
		/// Through InviteListRequest, this also refreshes inviteCount before HandleInviteList runs.
		/// </summary>
		public void B()
		{
			this.B(new Action<List<ENB>>(this.HandleInviteList));
		}

		public DNB gep()
		{
			return this.guildInfo;
		}

		public void B(string emblem, string guildName, Action<VLB> callback)
		{
			QP qp = new QP("guild/make_guild");
			qp.C("emblem", emblem);
			qp.C("guild_name", guildName);
			qp.C<VLB>(callback, null);
		}

		public void B(Action<GNB> callback)
		{
			QP qp = new QP("guild/user_point_info");
			qp.C<GNB>(callback, null);
		}

		public void C(Action<VLB> callback)
		{
			QP qp = new QP("guild/donate_gold");
			qp.C<VLB>(callback, null);
		}

		public void D(Action<VLB> callback)
		{
			QP qp = new QP("guild/donate_gem");
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// page is passed through unchanged; nothing here checks its range.
		/// </summary>
		public void B(int page, Action<List<DNB>> callback)
		{
			QP qp = new QP("guild/ranking_list");
			qp.B("page", page);
			qp.C<List<DNB>>(callback, null);
		}

		public void B(long guildSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/apply_guild");
			qp.B("guild_seq", guildSeq);
			qp.C<VLB>(callback, null);
		}

		public void E(Action<VLB> callback)
		{
			QP qp = new QP("guild/cancel_apply");
			qp.C<VLB>(callback, null);
		}

		public void B(long guildSeq, Action<List<GNB>> callback)
		{
			QP qp = new QP("guild/member_list");
			qp.B("guild_seq", guildSeq);
			qp.C<List<GNB>>(callback, null);
		}

		public void C(long guildSeq, Action<List<GNB>> callback)
		{
			QP qp = new QP("guild/req_member_list");
			qp.B("guild_seq", guildSeq);
			qp.C<List<GNB>>(callback, null);
		}

		public void B(long guildSeq, int page, Action<List<GNB>> callback)
		{
			QP qp = new QP("guild/invite_req_member_list");
			qp.B("guild_seq", guildSeq);
			qp.B("page", page);
			qp.C<List<GNB>>(callback, null);
		}

		public void C(long guildSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/invite_req_cnt");
			qp.B("guild_seq", guildSeq);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// Reject/accept apply, reject/accept invite request, ban and transfer all share one shape:
		/// guild_seq plus the target member's guild_user_seq.
		/// </summary>
		public void G(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/reject_apply");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void H(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/accept_apply");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void I(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/reject_inv_req");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void J(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/accept_inv_req");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void K(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/ban_member");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void M(Action<VLB> callback)
		{
			QP qp = new QP("guild/quit");
			qp.C<VLB>(callback, null);
		}

		public void N(long guildSeq, long guildUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/transfer_master");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_user_seq", guildUserSeq);
			qp.C<VLB>(callback, null);
		}

		public void O(Action<VLB> callback)
		{
			QP qp = new QP("guild/delete_guild");
			qp.C<VLB>(callback, null);
		}

		public void B(long guildSeq, string notice, Action<VLB> callback)
		{
			QP qp = new QP("guild/regist_notice");
			qp.B("guild_seq", guildSeq);
			qp.C("notice", notice);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// The query goes out as the string parameter q, with no trimming or empty check here.
		/// </summary>
		public void B(string query, Action<List<DNB>> callback)
		{
			QP qp = new QP("guild/search_guild_list");
			qp.C("q", query);
			qp.C<List<DNB>>(callback, null);
		}

		public void B(long guildSeq, int page, Action<List<ANB>> callback)
		{
			QP qp = new QP("guild/to_invite_friend_list");
			qp.B("guild_seq", guildSeq);
			qp.B("page", page);
			qp.C<List<ANB>>(callback, null);
		}

		/// <summary>
		/// The friend's seq goes under the key fr_user_seq, not guild_user_seq.
		/// </summary>
		public void P(long guildSeq, long friendUserSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/invite_friend");
			qp.B("guild_seq", guildSeq);
			qp.B("fr_user_seq", friendUserSeq);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// Uses the raw-string overload of QP.B with an InviteListRequest, so the list can be
		/// counted into inviteCount before the caller's callback receives it.
		/// </summary>
		public void B(Action<List<ENB>> callback)
		{
			InviteListRequest request = new InviteListRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("guild/invite_guild_list");
			qp.B(new YO.VO(request.OnResponse), null);
		}

		/// <summary>
		/// Same pattern as the invite list: the INT_VALUE of the parsed VLB becomes inviteCount
		/// before the callback runs.
		/// </summary>
		public void Q(Action<VLB> callback)
		{
			InviteCountRequest request = new InviteCountRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("guild/invite_guild_cnt");
			qp.B(new YO.VO(request.OnResponse), null);
		}

		/// <summary>
		/// Last startup step when there is no guild. The invite list itself is not kept; only its
		/// count is kept, through InviteListRequest.
		/// </summary>
		private void HandleInviteList(List<ENB> invites)
		{
			if (this.guildReadyCallback != null)
			{
				this.guildReadyCallback.Invoke();
				this.guildReadyCallback = null;
			}
		}

		public int geq()
		{
			return this.inviteCount;
		}

		public void D(long guildSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/reject_invite");
			qp.B("guild_seq", guildSeq);
			qp.C<VLB>(callback, null);
		}

		public void E(long guildSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/accept_invite");
			qp.B("guild_seq", guildSeq);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// Linear search that returns the first skill whose GUILD_SKILL_SEQ matches, or null if
		/// none does.
		/// </summary>
		public FNB B(int skillSeq)
		{
			FNB fnb = null;
			for (int i = 0; i < this.guildSkills.Count; i++)
			{
				if (this.guildSkills[i].GUILD_SKILL_SEQ == skillSeq)
				{
					fnb = this.guildSkills[i];
					break;
				}
			}
			return fnb;
		}

		public int C()
		{
			return this.guildSkills.Count;
		}

		public void B(long guildSeq, int skillSeq, Action<VLB> callback)
		{
			QP qp = new QP("guild/levelup_guild_skill");
			qp.B("guild_seq", guildSeq);
			qp.B("guild_skill_seq", skillSeq);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// request_type is sent as a string through C, not as a number.
		/// </summary>
		public void C(long guildSeq, string requestType, Action<VLB> callback)
		{
			QP qp = new QP("guild/update_request_type");
			qp.B("guild_seq", guildSeq);
			qp.C("request_type", requestType);
			qp.C<VLB>(callback, null);
		}

		/// <summary>
		/// Holds the caller's callback together with the owning PV, so the response can update the
		/// owner's count first.
		/// </summary>
		private sealed class InviteListRequest
		{
			internal void OnResponse(string json)
			{
				List<ENB> list = LitJson2.JsonMapper.ToObject<List<ENB>>(json);
				// The count is set before the callback, so a callback that reads geq already sees
				// the new value.
				this.owner.inviteCount = list.Count;
				this.callback.Invoke(list);
			}

			internal Action<List<ENB>> callback;

			internal PV owner;
		}

		private sealed class InviteCountRequest
		{
			internal void OnResponse(string json)
			{
				VLB vlb = LitJson2.JsonMapper.ToObject<VLB>(json);
				this.owner.inviteCount = vlb.INT_VALUE;
				this.callback.Invoke(vlb);
			}

			internal Action<VLB> callback;

			internal PV owner;
		}

		// 나의 길드 정보를 바꾼다 (스킬 레벨업 뒤, 길드가 없으면 null)
		public void setGuildInfo(DNB guild)
		{
			this.guildInfo = guild;
		}

		// 바뀐 길드 정보 (공지, 가입 방법...) 로 가지고 있는 것을 바꾼다
		public void B(DNB guild)
		{
			this.guildInfo = guild;
		}

		// 길드에 들어가면 (창설, 가입) 길드 가입 배지를 끈다: 받은 초대 수를 비운다
		public void GuildBadgeOff(MainJson.BadgeType type)
		{
			if (type == MainJson.BadgeType.GUILD_REG)
			{
				this.inviteCount = 0;
			}
		}
	}
}
