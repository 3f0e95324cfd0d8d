/*
 * Keeps a per-instance cache of a player's friends and wraps server calls for search, relations,
 * gifts, invites and status flags, passing parsed JSON to caller callbacks. Loading runs from
 * B(Action) to the invite count, then the friend list, then a split by ROUTE. When FX.chm holds
 * and login type is 0, it goes on to page through game friends with H, B(string, int) and
 * OnLineGameFriends, then chains into I. Both pagings share currentPage and pageSize. Listeners
 * registered per IU kind are fired by NotifyListeners, which also drops those whose owner object
 * is gone.
 */
namespace A
{
	using System;
	using LitJson2;
	using UnityEngine;
	using System.Linq;
	using System.Security;
	using System.Collections;
	using System.Collections.Generic;
	
	/// <summary>
	/// All cached lists and flags are instance fields, so separate instances never see each other's
	/// loads.
	/// </summary>
	public sealed class MV : A.FU
	{
		/// <summary>
		/// Filled by B(IU, GameObject, JU); pruned and read only in NotifyListeners.
		/// </summary>
		private System.Collections.Generic.List<A.MV.Listener> listeners;
		/// <summary>
		/// Created once in the constructor and reused. B(target, friend, type, quantity) fills it,
		/// and the gift request B(SU) reads fr, gift_type and gift_quantity from it, so it must be
		/// filled first.
		/// </summary>
		private A.BNB giftRequest;
		
		/// <summary>
		/// The whole list from the last friend/list reply or B(list); null until one of them runs.
		/// </summary>
		private System.Collections.Generic.List<A.ANB> friends;
		/// <summary>
		/// These are rebuilt by B(list). ROUTE "INGAME" goes here, "KAKAO" or "LINE" goes to
		/// messengerFriends, and any other route goes to neither.
		/// </summary>
		private System.Collections.Generic.List<A.ANB> ingameFriends;
		private System.Collections.Generic.List<A.ANB> messengerFriends;
		/// <summary>
		/// Grows page by page in OnLineGameFriends. While null it counts as not loaded, which makes
		/// H start paging instead of notifying at once.
		/// </summary>
		private System.Collections.Generic.List<A.ANB> lineGameFriends;
		private System.Collections.Generic.List<A.ANB> lineInviteFriends;
		/// <summary>
		/// A de-duplicated set of invited ids, fed by successful invites and by
		/// friend/get_invited_list. Whichever code touches it first creates it.
		/// </summary>
		private System.Collections.Generic.List<string> invitedLineIds;
		/// <summary>
		/// Rebuilt from lineGameFriends each time paging finishes.
		/// </summary>
		private System.Collections.Generic.List<string> lineGameFriendIds;
		
		private string savedText;
		private int currentPage;
		private int pageSize;
		private A.ANB selectedFriend;
		private int inviteCount;
		/// <summary>
		/// Run at most once after it is set, then cleared.
		/// </summary>
		private System.Action loadCallback;
		private System.Action lineLoadCallback;
		private long selectedUserSeq;
		private UserInfo friendResource;
		/// <summary>
		/// Counts keyed INGAME_LIST_CNT, KAKAO_LIST_CNT and INVITER_CNT from friend/new_status;
		/// null until that reply arrives.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, int> newStatusCounts;
		/// <summary>
		/// Set once friend/get_invited_list has answered, so later calls are served from
		/// invitedLineIds.
		/// </summary>
		private bool invitedListLoaded;
		
		public MV()
		{
			this.giftRequest = new A.BNB();
			this.listeners = new System.Collections.Generic.List<A.MV.Listener>();
			this.savedText = string.Empty;
			this.currentPage = 1;
			this.pageSize = 50;
		}
		/// <summary>
		/// Stores the callback for OnFriendList or FinishLoad to run, then starts the chain with
		/// the invite count.
		/// </summary>
		public void B(System.Action callback)
		{
			this.loadCallback = callback;
			this.RequestInviteCount();
		}
		private void RequestInviteCount()
		{
			QP q = new QP("friend/invite_count");
			q.B(new A.YO.VO(this.OnInviteCount), null);
		}
		/// <summary>
		/// An empty reply keeps the previous count, which is 0 on a fresh instance. A non-numeric
		/// reply makes Convert.ToInt32 throw, and the friend list is then never requested.
		/// </summary>
		private void OnInviteCount(string json)
		{
			if (!string.IsNullOrEmpty(json))
			{
				this.inviteCount = Convert.ToInt32(json);
			}
			this.RequestFriendList();
		}
		private void RequestFriendList()
		{
			QP q = new QP("friend/list");
			q.B(new A.YO.VO(this.OnFriendList), null);
		}
		private void OnFriendList(string json)
		{
			// B(friends) rebuilds both subsets from the parsed list, and the list's count is
			// passed to FX.chs.D.
			this.friends = JsonMapper.ToObject<System.Collections.Generic.List<A.ANB>>(json);
			this.B(this.friends);
			FX.chs.D(this.friends.Count);
			if (FX.chm && global::MainDataManager.GetFirebaseManager().mLoginType == 0)
			{
				this.lineGameFriends = null;
				this.lineInviteFriends = null;
				this.lineLoadCallback = new System.Action(this.I);
				this.H();
			}
			else
			{
				if (this.loadCallback != null)
				{
					this.loadCallback();
					this.loadCallback = null;
				}
			}
		}
		/// <summary>
		/// Clears the chained callback before running loadCallback. A later OnLineGameFriends then
		/// notifies IU.B listeners instead of restarting I.
		/// </summary>
		private void FinishLoad()
		{
			this.lineLoadCallback = null;
			if (this.loadCallback != null)
			{
				this.loadCallback();
				this.loadCallback = null;
			}
		}
		/// <summary>
		/// login_info is added as "1" only when requested; otherwise the parameter is left out.
		/// </summary>
		public void B(string query, bool withLoginInfo, A.MV.RU callback)
		{
			QP q = new QP("friend/search_list");
			q.C("q", query);
			if (withLoginInfo)
			{
				q.C("login_info", "1");
			}
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseFriendList(json));
			}), null);
		}
		public void B(string query, A.MV.RU callback)
		{
			QP q = new QP("friend/search_invite_list");
			q.C("q", query);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseFriendList(json));
			}), null);
		}
		private System.Collections.Generic.List<A.ANB> ParseFriendList(string json)
		{
			return JsonMapper.ToObject<System.Collections.Generic.List<A.ANB>>(json);
		}
		public void B(A.MV.PU callback)
		{
			QP q = new QP("friend/online_list");
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseOnlineList(json));
			}), null);
		}
		/// <summary>
		/// The typed q.C&lt;ANB&gt; call hands the callback straight through with no local parse
		/// step.
		/// </summary>
		public void B(long friendUserSeq, System.Action<A.ANB> callback)
		{
			QP q = new QP("friend/check_friend_status");
			q.B("fr_user_seq", friendUserSeq);
			q.C<A.ANB>(callback, null);
		}
		private System.Collections.Generic.Dictionary<string, string> ParseOnlineList(string json)
		{
			return JsonMapper.ToObject<System.Collections.Generic.Dictionary<string, string>>(json);
		}
		public void B(A.MV.HU callback)
		{
		}
		/// <summary>
		/// Does no duplicate check, so one callback registered twice runs twice per notification.
		/// The owner GameObject decides how long the entry lives.
		/// </summary>
		public void B(A.MV.IU kind, UnityEngine.GameObject owner, A.MV.JU callback)
		{
			A.MV.Listener listener = new A.MV.Listener();
			listener.Callback = callback;
			listener.Kind = kind;
			listener.Owner = owner;
			this.listeners.Add(listener);
		}
		public System.Collections.Generic.List<A.ANB> gdw()
		{
			return this.friends;
		}
		public System.Collections.Generic.List<A.ANB> gej()
		{
			return this.ingameFriends;
		}
		public System.Collections.Generic.List<A.ANB> gem()
		{
			return this.lineGameFriends;
		}
		/// <summary>
		/// The list must not be null. friends keeps this same instance, so gdw returns it, and both
		/// subsets are replaced with new lists.
		/// </summary>
		public void B(System.Collections.Generic.List<A.ANB> list)
		{
			this.friends = list;
			this.ingameFriends = new System.Collections.Generic.List<A.ANB>();
			this.messengerFriends = new System.Collections.Generic.List<A.ANB>();
			for (int i = 0; i < list.Count; i++)
			{
				A.ANB friend = list[i];
				if (friend.ROUTE == "INGAME")
				{
					this.ingameFriends.Add(friend);
				}
				else
				{
					if (friend.ROUTE == "KAKAO" || friend.ROUTE == "LINE")
					{
						this.messengerFriends.Add(friend);
					}
				}
			}
		}
		public void B(long userSeq)
		{
			this.selectedUserSeq = userSeq;
		}
		public void D(string text)
		{
			this.savedText = text;
		}
		public string gdx()
		{
			return this.savedText;
		}
		public long gdy()
		{
			return this.selectedUserSeq;
		}
		/// <summary>
		/// ParseResource also caches the reply in friendResource, which each call overwrites.
		/// </summary>
		public void B(long friendUserSeq, A.MV.LU callback)
		{
			QP q = new QP("friend/resource");
			q.B("fr_user_seq", friendUserSeq);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseResource(json));
			}), null);
		}
		private UserInfo ParseResource(string json)
		{
			this.friendResource = JsonMapper.ToObject<UserInfo>(json);
			return this.friendResource;
		}
		public void B(long friendUserSeq, A.MV.MU callback)
		{
			QP q = new QP("battle/fr_last_leage_result");
			q.B("fr_user_seq", friendUserSeq);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseLeagueResult(json));
			}), null);
		}
		private A.PLB ParseLeagueResult(string json)
		{
			return JsonMapper.ToObject<A.PLB>(json);
		}
		public void B(long friendUserSeq, A.MV.OU callback)
		{
			QP q = new QP("friend/relation");
			q.B("fr_user_seq", friendUserSeq);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseFriend(json));
			}), null);
		}
		private A.ANB ParseFriend(string json)
		{
			return JsonMapper.ToObject<A.ANB>(json);
		}
		public void B(long friendUserSeq, System.Action<A.DNB> callback)
		{
			QP q = new QP("friend/guild_info");
			q.B("fr_user_seq", friendUserSeq);
			q.C<A.DNB>(callback, null);
		}
		/// <summary>
		/// Always sends route "INGAME"; there is no overload here for other routes.
		/// </summary>
		public void B(long friendUserSeq, A.MV.SU callback)
		{
			QP q = new QP("friend/add");
			q.C("route", "INGAME");
			q.B("fr_user_seq", friendUserSeq);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseAddResult(json));
			}), null);
		}
		private VLB ParseAddResult(string json)
		{
			return JsonMapper.ToObject<VLB>(json);
		}
		public void B(A.MV.RU callback)
		{
			QP q = new QP("friend/inviter");
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseFriendList(json));
			}), null);
		}
		public void B(long friendUserSeq, string type, A.MV.SU callback)
		{
			QP q = new QP("friend/release");
			q.B("fr_user_seq", friendUserSeq);
			q.C("type", type);
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseReleaseResult(json));
			}), null);
		}
		private VLB ParseReleaseResult(string json)
		{
			return JsonMapper.ToObject<VLB>(json);
		}
		public void C(A.MV.RU callback)
		{
			QP q = new QP("friend/recommend");
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseFriendList(json));
			}), null);
		}
		public void B(A.MV.QU callback)
		{
			QP q = new QP("friend/new_status");
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseNewStatus(json));
			}), null);
		}
		/// <summary>
		/// Stores the counts, then reports gel("ANY"), which falls into the default case.
		/// </summary>
		private bool ParseNewStatus(string json)
		{
			this.newStatusCounts = JsonMapper.ToObject<System.Collections.Generic.Dictionary<string, int>>(json);
			return this.gel("ANY");
		}
		/// <summary>
		/// Returns false until newStatusCounts is set. For example, with counts INGAME 0, KAKAO 2
		/// and INVITER 0, "INGAME" gives false while "KAKAO" and any unlisted type give true. All
		/// three keys must be in the reply, because the dictionary indexer throws
		/// KeyNotFoundException for a missing key.
		/// </summary>
		public bool gel(string type)
		{
			bool result = false;
			if (this.newStatusCounts == null)
			{
				return false;
			}
			switch (type)
			{
			case "INGAME":
				result = this.newStatusCounts["INGAME_LIST_CNT"] > 0;
				break;
			case "KAKAO":
				result = this.newStatusCounts["KAKAO_LIST_CNT"] > 0;
				break;
			case "INVITER":
				result = (this.newStatusCounts["INVITER_CNT"] > 0);
				break;
			default:
				result = (this.newStatusCounts["INGAME_LIST_CNT"] > 0 || this.newStatusCounts["KAKAO_LIST_CNT"] > 0 || this.newStatusCounts["INVITER_CNT"] > 0);
				break;
			}
			return result;
		}
		/// <summary>
		/// The reply goes to E(type, json), which zeroes the local count only if the server reports
		/// success.
		/// </summary>
		public void E(string type)
		{
			QP q = new QP("friend/confirm_status");
			q.C("type", type);
			q.B(new A.YO.VO(delegate(string json)
			                {
				this.E(type, json);
			}), null);
		}
		public void E(string type, string json)
		{
			VLB vLB = JsonMapper.ToObject<VLB>(json);
			if (vLB.RESULT)
			{
				// A type other than these three changes nothing.
				switch (type)
				{
				case "INGAME":
					this.newStatusCounts["INGAME_LIST_CNT"] = 0;
					break;
				case "KAKAO":
					this.newStatusCounts["KAKAO_LIST_CNT"] = 0;
					break;
				case "INVITER":
					this.newStatusCounts["INVITER_CNT"] = 0;
					break;
				}
			}
		}
		public void B(UnityEngine.GameObject target, A.ANB friend, string giftType, int giftQuantity)
		{
			this.giftRequest.B(target, friend, giftType, giftQuantity);
		}
		public A.BNB gdz()
		{
			return this.giftRequest;
		}
		/// <summary>
		/// Starts the loading indicator before building the request. The id and nickname fields are
		/// sent only when they are non-empty.
		/// </summary>
		public void B(A.MV.SU callback)
		{
			QP q = new QP("friend/gift");
			global::MainViewController.forceLoadingStart();
			
			q.B("fr_user_seq", this.giftRequest.fr.FR_USER_SEQ);
			q.C("gift_type", this.giftRequest.gift_type);
			q.B("gift_quantity", this.giftRequest.gift_quantity);
			
			if (!string.IsNullOrEmpty(this.giftRequest.fr.LINE_ID))
				q.C("fr_kakao_id", this.giftRequest.fr.LINE_ID);
			
			if (!string.IsNullOrEmpty(this.giftRequest.fr.LINE_NICKNAME))
				q.C("fr_kakao_nickname", MFB.C(this.giftRequest.fr.LINE_NICKNAME, "□"));
			
			q.B(new A.YO.VO(delegate(string json)
			                {
				callback(this.ParseGiftResult(json));
			}), null);
		}
		private VLB ParseGiftResult(string json)
		{
			VLB vLB = JsonMapper.ToObject<VLB>(json);
			// The local updates below run only when the gift succeeded and FX.chm holds.
			if (vLB.RESULT && FX.chm)
			{
				UserLoginInfo settings = global::MainDataManager.GetEquipCharManager().gmq();
				// Sets SENT_GIFT to 1 on the first entry in lineGameFriends with a matching
				// sequence, so the list reflects the gift without a reload.
				if (global::MainDataManager.GetFriendManager().gdz().fr.ROUTE == "LINE")
				{
					System.Collections.Generic.List<A.ANB> gameFriends = this.gem();
					long friendUserSeq = global::MainDataManager.GetFriendManager().gdz().fr.FR_USER_SEQ;
					for (int i = 0; i < gameFriends.Count; i++)
					{
						if (gameFriends[i].FR_USER_SEQ == friendUserSeq)
						{
							gameFriends[i].SENT_GIFT = 1;
							break;
						}
					}
				}
				// When the message setting is off, a toast is shown instead of passing the id to
				// the manager's C.
				if (settings.IS_LINE_MESSAGE_ON)
				{

					if (global::MainDataManager.GetFriendManager().gdz().fr.ROUTE == "LINE")
					{
						string lineId = global::MainDataManager.GetFriendManager().gdz().fr.LINE_ID;
						if (!string.IsNullOrEmpty(lineId))
						{
							System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>
							{
								lineId
							};
							global::MainDataManager.GetFirebaseManager().C(list);
						}
					}
				}
				else
				{
					global::MainViewController.ToastAlert(MR.B("LINE 메시지를 보내지 않도록 설정되어 있습니다. 게임 설정에서 변경이 필요합니다."));
				}
			}
			return vLB;
		}
		public int gea()
		{
			return this.inviteCount;
		}
		/// <summary>
		/// Called after each successful invite, so gea reflects invites made since the last count
		/// reply.
		/// </summary>
		public void G()
		{
			this.inviteCount++;
		}
		/// <summary>
		/// Codes -16 and -14 share one message, and -31 is handled inside the default branch. Any
		/// other code, for example -5, yields "[-5] " followed by the generic text.
		/// </summary>
		public string B(int errorCode)
		{
			string result;
			switch (errorCode)
			{
			case -32:
				result = MR.B("1일 초대 횟수 30회를 초과하였습니다.");
				break;
			case -17:
				result = MR.B("초대 메시지 수신을 차단한 사용자입니다.");
				break;
			case -16:
			case -14:
				result = MR.B("메시지 수신을 차단한 사용자입니다.");
				break;
			case -13:
				result = MR.B("등록되지 않은 사용자입니다.");
				break;
			case -11:
				result = MR.B("탈퇴한 사용자입니다.");
				break;
			case -10:
				result = MR.B("해당 사용자의 카카오 계정 정보를 찾을 수 없습니다.");
				break;
			default:
				if (errorCode != -31)
				{
					result = "[" + errorCode + "] " + MR.B("메세지를 보내는 중 오류가 발생했습니다.");
				}
				else
				{
					result = MR.B("메시지를 보낼 수 없는 사용자입니다.\n메시지는 같은 수신자에게 30일에 1번만 보낼 수 있습니다");
				}
				break;
			}
			return result;
		}
		/// <summary>
		/// Returns whole days from laterDate minus earlierDate. DateTime.Parse throws
		/// FormatException on unparseable text. TimeSpan.Days truncates toward zero, so 3 days 23
		/// hours gives 3, and the result is negative when the first date is earlier.
		/// </summary>
		public int C(string laterDate, string earlierDate)
		{
			DateTime dateTime = DateTime.Parse(laterDate);
			DateTime dateTime2 = DateTime.Parse(earlierDate);
			TimeSpan timeSpan = dateTime - dateTime2;
			return timeSpan.Days;
		}
		public void C(long targetUserSeq, A.MV.OU callback)
		{
			this.RequestTargetInfo(targetUserSeq, callback);
		}
		private void RequestTargetInfo(long targetUserSeq, A.MV.OU callback)
		{
			QP q = new QP("friend/get_target_info");
			q.B("target_user_seq", targetUserSeq);
			// The reply is parsed with ParseFriend and does not touch selectedFriend.
			q.B<string>(new System.Action<string>(delegate(string json)
			                {
				callback(this.ParseFriend(json));
			}), 5, null);
		}
		/// <summary>
		/// selectedFriend must be set here before the wakeup request B(Action&lt;VLB&gt;) reads it.
		/// </summary>
		public void B(UnityEngine.GameObject target, A.ANB friend)
		{
			this.selectedFriend = friend;
			this.selectedFriend.B(target);
		}
		public A.ANB geb()
		{
			return this.selectedFriend;
		}
		public void B(System.Action<A.VLB> callback)
		{
			// selectedFriend must be non-null, so B(target, friend) has to run first.
			QP q = new QP("friend/wakeup");
			q.B("fr_user_seq", this.selectedFriend.FR_USER_SEQ);

			if (!string.IsNullOrEmpty(this.selectedFriend.LINE_ID))
			q.C("fr_kakao_id", this.selectedFriend.LINE_ID);

			if (!string.IsNullOrEmpty(this.selectedFriend.LINE_NICKNAME))
				q.C("fr_kakao_nickname", MFB.C(this.selectedFriend.LINE_NICKNAME, "□"));

			q.C<VLB>(callback, null);
		}
		/// <summary>
		/// The loading indicator starts on both paths. When the message setting is off, the
		/// callback gets a local RESULT false and no request is sent.
		/// </summary>
		public void B(A.ANB friend, System.Action<VLB> callback)
		{
			global::MainViewController.forceLoadingStart();
			UserLoginInfo settings = global::MainDataManager.GetEquipCharManager().gmq();
			if (!settings.IS_LINE_MESSAGE_ON)
			{
				VLB vLB = new VLB();
				vLB.RESULT = false;
				vLB.RESULT_MSG = MR.B("LINE 메시지를 보내지 않도록 설정되어 있습니다. 게임 설정에서 변경이 필요합니다.");
				callback(vLB);
			}
			else
			{
			QP q = new QP("friend/invite");
			q.C("line_id", friend.LINE_ID);
			q.C("line_nickname", MFB.C(friend.LINE_NICKNAME, "□"));
				q.C<VLB>(delegate(VLB response)
				{
					// On success the count rises, the id is added once, and IU.D listeners run
					// before the caller's callback. The callback runs on failure too.
					if (response.RESULT)
					{
						this.G();
						if (this.invitedLineIds == null)
						{
							this.invitedLineIds = new System.Collections.Generic.List<string>();
						}
						if (!this.invitedLineIds.Contains(friend.LINE_ID))
						{
							this.invitedLineIds.Add(friend.LINE_ID);
						}
						if (FX.chm)
						{
							List<string> list = new System.Collections.Generic.List<string>();
							list.Add(friend.LINE_ID);
							global::MainDataManager.GetFirebaseManager().B(list);
						}
						this.NotifyListeners(A.MV.IU.D);
					}
					callback(response);
				}, null);
			}
		}
		/// <summary>
		/// Returns false until an invite succeeds or the invited list loads.
		/// </summary>
		public bool geo(string lineId)
		{
			if (this.invitedLineIds == null)
			{
				this.invitedLineIds = new System.Collections.Generic.List<string>();
			}
			return this.invitedLineIds.Contains(lineId);
		}
		/// <summary>
		/// If the list is already cached, nothing is reloaded and IU.B listeners are notified at
		/// once. Listeners should therefore be registered before calling.
		/// </summary>
		public void H()
		{
			if (this.lineGameFriends == null)
			{
				this.currentPage = 1;
				global::MainDataManager.GetFirebaseManager().E(this.currentPage, this.pageSize);
			}
			else
			{
				this.NotifyListeners(A.MV.IU.B);
			}
		}
		/// <summary>
		/// The closure carries totalCount through, so OnLineGameFriends can decide whether more
		/// pages remain.
		/// </summary>
		public void B(string friendList, int totalCount)
		{
			QP q = new QP("friend/LINE_get_game_friends");
			q.C("friend_list", friendList);
			q.C<System.Collections.Generic.List<A.ANB>>((delegate(System.Collections.Generic.List<A.ANB> page)
			                                            {
				this.OnLineGameFriends(page, totalCount);
			}), null);
		}
		private void OnLineGameFriends(System.Collections.Generic.List<A.ANB> page, int totalCount)
		{
			if (this.lineGameFriends == null)
			{
				this.lineGameFriends = new System.Collections.Generic.List<A.ANB>();
			}
			if (page != null && page.Count > 0)
			{
				this.lineGameFriends.AddRange(page);
				// With pageSize 50 and totalCount 120, pages 1 and 2 continue (50 and 100 are less
				// than 120), and page 3 ends it (150). An empty or null page also ends paging.
				if (this.currentPage * this.pageSize < totalCount)
				{
					this.currentPage++;
					global::MainDataManager.GetFirebaseManager().E(this.currentPage, this.pageSize);
					return;
				}
			}
			// Rebuilt only after the last page. Clear keeps the same list instance.
			if (this.lineGameFriendIds == null)
			{
				this.lineGameFriendIds = new System.Collections.Generic.List<string>();
			}
			else
			{
				this.lineGameFriendIds.Clear();
			}
			using (IEnumerator<A.ANB> enumerator = this.lineGameFriends.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					A.ANB current = enumerator.Current;
					this.lineGameFriendIds.Add(current.LINE_ID);
				}
			}
			if (this.lineLoadCallback != null)
			{
				this.lineLoadCallback();
			}
			else
			{
				this.NotifyListeners(A.MV.IU.B);
			}
		}
		/// <summary>
		/// If the list is already cached, only IU.C listeners are notified; otherwise paging
		/// restarts at page 1 through the manager's D.
		/// </summary>
		public void I()
		{
			if (this.lineInviteFriends == null)
			{
				this.currentPage = 1;
				global::MainDataManager.GetFirebaseManager().D(this.currentPage, this.pageSize);
			}
			else
			{
				this.NotifyListeners(A.MV.IU.C);
			}
		}
		public System.Collections.Generic.List<A.ANB> E()
		{
			if (this.lineInviteFriends == null)
			{
				this.lineInviteFriends = new System.Collections.Generic.List<A.ANB>();
			}
			return this.lineInviteFriends;
		}
		/// <summary>
		/// The first call fetches the ids and merges them into any ids already recorded. Later
		/// calls answer at once, and every call passes the same live list instance.
		/// </summary>
		public void B(System.Action<System.Collections.Generic.List<string>> callback)
		{
			if (!this.invitedListLoaded)
			{
			QP q = new QP("friend/get_invited_list");
			q.C<System.Collections.Generic.List<A.ANB>>((delegate(System.Collections.Generic.List<A.ANB> invited)
			                                             {
				if (this.invitedLineIds == null)
				{
					this.invitedLineIds = new System.Collections.Generic.List<string>();
				}
				using (IEnumerator<A.ANB> enumerator = invited.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						A.ANB current = enumerator.Current;
						if (!this.invitedLineIds.Contains(current.LINE_ID))
						{
							this.invitedLineIds.Add(current.LINE_ID);
						}
					}
				}
				this.invitedListLoaded = true;
				callback(this.invitedLineIds);
			}), null);
			}
			else
			{
				callback(this.invitedLineIds);
			}
		}
		private void NotifyListeners(A.MV.IU kind)
		{
			// Callbacks are queued inside RemoveAll and run only after it returns, so they never
			// run while the predicate is walking listeners. An Owner that compares equal to null,
			// which in Unity includes destroyed GameObjects, is removed. Matching entries stay
			// registered and fire again on later notifications of the same kind.
			System.Collections.Generic.Queue<A.MV.JU> queue = new System.Collections.Generic.Queue<A.MV.JU>();
			int num = this.listeners.RemoveAll(delegate(A.MV.Listener listener)
			                             {
				if (listener.Owner == null)
				{
					return true;
				}
				if (kind == listener.Kind)
				{
					queue.Enqueue(listener.Callback);
				}
				return false;
			});
			using (System.Collections.Generic.Queue<A.MV.JU>.Enumerator enumerator = queue.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					A.MV.JU current = enumerator.Current;
					current();
				}
			}
		}
		/// <summary>
		/// One registration: the kind it waits for, the callback to run, and the GameObject whose
		/// loss removes it.
		/// </summary>
		private sealed class Listener
		{
			public A.MV.IU Kind;
			public A.MV.JU Callback;
			public UnityEngine.GameObject Owner;
			public Listener()
			{
			}
		}
		// 이름이 다른 호출들 (같은 것을 한다)
		public System.Collections.Generic.List<A.ANB> ingameFriendList
		{
			get { return this.gej(); }
		}
		// 플레이어의 친구 모두 (게임 친구와 메신저 친구): BuddyLobbyController 가 gdw(), B(list) 로 하는 일과 같다
		public System.Collections.Generic.List<A.ANB> playerKakaoFriendList
		{
			get { return this.gdw(); }
		}
		public void setKakaoFriendList(System.Collections.Generic.List<A.ANB> list)
		{
			this.B(list);
		}
		public void sendKaKaoFriendGetIngameFriendList(System.Action callback)
		{
			this.B(callback);
		}
		public bool checDupleTouch(string type)
		{
			return this.gel(type);
		}
		public void setTouchEnd(string type)
		{
			this.E(type);
		}
		public void setTargetUser(long userSeq)
		{
			this.B(userSeq);
		}
		/// <summary>
		/// Stores the route in savedText, the same field that D sets and gdx returns.
		/// </summary>
		public void setRoute(string route)
		{
			this.D(route);
		}
		public A.BNB getMyBuddyInfo()
		{
			return this.gdz();
		}
		public void reqKakaoFriendSendGift(A.MV.SU callback)
		{
			this.B(callback);
		}
		public void releaseFriend(long friendUserSeq, string type, A.MV.SU callback)
		{
			this.B(friendUserSeq, type, callback);
		}
		public void addPendingQueue(UnityEngine.GameObject target, A.ANB friend, string giftType, int giftQuantity)
		{
			this.B(target, friend, giftType, giftQuantity);
		}
		public void addPendingQueue(UnityEngine.GameObject target, A.ANB friend)
		{
			this.B(target, friend);
		}
		public int calcLatestLogin(string laterDate, string earlierDate)
		{
			return this.C(laterDate, earlierDate);
		}
		public void getFriendInfo(long friendUserSeq, System.Action<A.ANB> callback)
		{
			this.B(friendUserSeq, callback);
		}
		public string localKakaoMsgStatusMsg(int status)
		{
			return this.B(status);
		}
		public delegate void HU(bool ret);
		public delegate void RU(System.Collections.Generic.List<A.ANB> ret);
		public delegate void PU(System.Collections.Generic.Dictionary<string, string> ret);
		public enum IU
		{
			B,
			C,
			D
		}
		public delegate void JU();
		public delegate void KU(int cost);
		public delegate void LU(A.UserInfo ur);
		public delegate void MU(PLB ubc);
		public delegate void NU(UserBaseCamp ubc);
		public delegate void OU(A.ANB fi);
		public delegate void QU(bool ret);
		public delegate void SU(A.VLB r);
	}
}
