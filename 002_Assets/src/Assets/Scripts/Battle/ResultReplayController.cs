/*
 * Shows the summary of a replayed arena battle. Start requests the battle's log entries and folds
 * them into one BattleSummary per user, adding or subtracting each entry's value according to its
 * type. Each user with an attack entry fills the attack side, and every other user fills the
 * defence side. The local player's name and picture come from stored login info; anyone else's are
 * fetched, and their sequence is kept for visitFriendLobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultReplayController : MonoBehaviour {

	public UITexture AttackUserImg;
	public UILabel AttackUserName;
	public UILabel AttackGold;
	public UILabel AttackBadge;

	public UITexture DefenceUserImg;
	public UILabel DefenceUserName;
	public UILabel DefenceGold;
	public UILabel DefenceBadge;

	/// <summary>
	/// Sequence of the last non-local user placed on either side; visitFriendLobby uses it.
	/// </summary>
	long op_user_seq;

	void OnEnable() {
	}

	// Use this for initialization
	void Start () {
		loadReplayData();
	}
	
	void loadReplayData() {
		long battle_seq = MainDataManager.GetLeagueManager().gdo();
		
		MainDataManager.GetLeagueManager().B(battle_seq, 
		new A.EU.TS(_loadReplayData));
	}
	
	void _loadReplayData(List<A.ELB> list){
		Dictionary<long,BattleSummary> userBattleData = new Dictionary<long,BattleSummary>();

		// Each entry first makes sure its user has a summary, so a user appears even if none of
		// its entry types match.
		foreach(A.ELB info in list) {

			BattleSummary data = null;
			if(userBattleData.ContainsKey(info.USER_SEQ)) {
				data = userBattleData[info.USER_SEQ];
			}
			else {
				data = new BattleSummary();
				data.USER_SEQ = info.USER_SEQ;
				userBattleData[info.USER_SEQ] = data;
			}

			// ATTACK is a flag, set to 1 by either an attack victory or an attack defeat entry; it
			// is never counted up.
			if(info.TYPE.Equals("ATT_VICTORY") || info.TYPE.Equals("ATT_DEFEAT"))
			{
				data.ATTACK = 1;
			}

			// Gold totals the three plus types minus GOLD-; for example, GOLD+ 100, GOLD_BONUS+ 20
			// and GOLD- 30 give 90.
			if(info.TYPE.Equals("GOLD+"))
			{
				data.GOLD += info.VALUE;
			}
			if(info.TYPE.Equals("GOLD_BONUS+"))
			{
				data.GOLD += info.VALUE;
			}
			if(info.TYPE.Equals("GOLD_CONTINUE+"))
			{
				data.GOLD += info.VALUE;
			}
			if(info.TYPE.Equals("GOLD-"))
			{
				data.GOLD -= info.VALUE;
			}

			if(info.TYPE.Equals("HONOR+"))
			{
				data.HONOR += info.VALUE;
			}
			if(info.TYPE.Equals("HONOR_BONUS+"))
			{
				data.HONOR += info.VALUE;
			}
			if(info.TYPE.Equals("HONOR_CONTINUE+"))
			{
				data.HONOR += info.VALUE;
			}
			if(info.TYPE.Equals("HONOR-"))
			{
				data.HONOR -= info.VALUE;
			}

			if(info.TYPE.Equals("TICKET+"))
			{
				data.TICKET += info.VALUE;
			}
			if(info.TYPE.Equals("TICKET_BONUS+"))
			{
				data.TICKET += info.VALUE;
			}
			if(info.TYPE.Equals("TICKET_CONTINUE+"))
			{
				data.TICKET += info.VALUE;
			}
			if(info.TYPE.Equals("TICKET-"))
			{
				data.TICKET -= info.VALUE;
			}

			if(info.TYPE.Equals("GEM_CONTINUE+"))
			{
				data.GEM += info.VALUE;
			}
			
			if(info.TYPE.Equals("BADGE+"))
			{
				data.BADGE += info.VALUE;
			}
			if(info.TYPE.Equals("BADGE-"))
			{
				data.BADGE -= info.VALUE;
			}
		}
		
		// If two users land on the same side, the later one overwrites that side's labels.
		foreach(KeyValuePair<long, BattleSummary> kv in userBattleData) {
			if(kv.Value.ATTACK == 1) {
				setAttackValue(kv.Value);
			}
			else {
				setDefenceValue(kv.Value);
			}
		}
	}

	void setAttackValue(BattleSummary att_bs)
	{
		A.UserLoginInfo attackUserInfo = MainDataManager.GetEquipCharManager().gmq();
		if(att_bs.USER_SEQ == attackUserInfo.USER_SEQ) {
			AttackUserName.text = attackUserInfo.USER_NAME;
			FQ.B(AttackUserImg,attackUserInfo.IMG_URL, true);
		}
		else {
			op_user_seq = att_bs.USER_SEQ;
			MainDataManager.GetEquipCharManager().B(att_bs.USER_SEQ, setAttackUserInfo);
		}

		setValue(AttackGold, att_bs.GOLD);
		setValue(AttackBadge, att_bs.BADGE);
	}
	
	void setAttackUserInfo(A.UserLoginInfo attackUserInfo)
	{
		AttackUserName.text = attackUserInfo.USER_NAME;
		FQ.B(AttackUserImg,attackUserInfo.IMG_URL, true);
	}

	void setDefenceValue(BattleSummary def_bs)
	{
		A.UserLoginInfo defenceUserInfo = MainDataManager.GetEquipCharManager().gmq();
		if(def_bs.USER_SEQ == defenceUserInfo.USER_SEQ) {
			DefenceUserName.text = defenceUserInfo.USER_NAME;
			FQ.B(DefenceUserImg,defenceUserInfo.IMG_URL, true);
		}
		else {
			op_user_seq = def_bs.USER_SEQ;
			MainDataManager.GetEquipCharManager().B(def_bs.USER_SEQ, setDefenceUserInfo);
		}

		setValue(DefenceGold, def_bs.GOLD);
		setValue(DefenceBadge, def_bs.BADGE);
	}

	void setDefenceUserInfo(A.UserLoginInfo defenceUserInfo)
	{
		DefenceUserName.text = defenceUserInfo.USER_NAME;
		FQ.B(DefenceUserImg,defenceUserInfo.IMG_URL, true);
	}

	public void visitFriendLobby() {
		MainDataManager.GetFriendManager().B(op_user_seq);
		MainDataManager.GetLeagueManager().B(op_user_seq, new A.EU.LS(showDefenceTeam));
	}

	/// <summary>
	/// The received unit list is not read; the reply only triggers the scene change.
	/// </summary>
	public void showDefenceTeam(List<UnitInfo> defenceList) {
		MainDataManager.GetLeagueManager().I("WORLDMAP_BUDDY");
		MainDataManager.LoadScene("LoadingScene");
	}

	void setValue(UILabel label, int val) {
		NumberSpinner ns = label.GetComponent<NumberSpinner>();
		// A spinner animates only non-zero values, and for negative values its prefix is cleared
		// first.
		if(ns != null && val != 0) {
			if(val < 0) {
				ns.preFix = string.Empty;
			}
			ns.BeInterpolatedTo(val);	
		}
		else {
			// Without a spinner, or for zero: 25 shows "+25", -5 shows "-5" and 0 shows "0".
			label.text = (val > 0 ? "+" + val : val + "");
		}
	}

	public void ok()
	{
		WorldMap();
	}
	
	void WorldMap() {
		GameLog.Print("################ LOAD WORLD MAP!! ");
		MainDataManager.GetLeagueManager().I("REPLAY_DONE");
		MainDataManager.LoadScene("LoadingScene");
	}
}

/// <summary>
/// Per-user totals built by _loadReplayData; GOLD and BADGE are displayed, and ATTACK decides the
/// side.
/// </summary>
sealed class BattleSummary {
	public long USER_SEQ;
	public int GOLD;
	public int GEM;
	public int TICKET;
	public int HONOR;
	public int BADGE;
	public int ATTACK;
}
