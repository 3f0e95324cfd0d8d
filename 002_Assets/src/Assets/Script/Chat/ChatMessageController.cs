/*
 * Shows one chat line colored by channel. Tapping it can offer a visit to the sender's lobby,
 * which sets the friend target, requests their defence team and then loads LoadingScene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChatMessageController : MonoBehaviour {

	public UILabel MessageLabel;

	private PushMessage msg;

	public ChatMessageController() {
	}

	public void setMessage(PushMessage message){
		this.msg = message;
		// PARTY and GUILD lines get fixed NGUI color tags, and any other type shows the plain
		// text.
		if (message.type == "PARTY") {
			this.MessageLabel.text = "[008CFF]" + message.message + "[-]";
		}else if (message.type == "GUILD") {
			this.MessageLabel.text = "[3FFF3F]" + message.message + "[-]";
		}else{
			this.MessageLabel.text = message.message;
		}
	}

	/// <summary>
	/// The prefix replaces message.type as the channel check. An unmatched prefix is written before
	/// the text with a dash, for example "ALL-hello".
	/// </summary>
	public void setMessage(PushMessage message, string prefix){
		this.msg = message;
		if (prefix == "PARTY") {
			this.MessageLabel.text = "[008CFF]" + message.message + "[-]";
		}else if (prefix == "GUILD") {
			this.MessageLabel.text = "[3FFF3F]" + message.message + "[-]";
		}else{
			this.MessageLabel.text = prefix + "-" + message.message;
		}
	}



	public void showUserInfo(){
		// Nothing happens while a battle instance exists.
		if(BattleScript.instance != null)
			return;
		
		A.UserLoginInfo userInfo = MainDataManager.GetEquipCharManager().gmq();
		long user_seq = Convert.ToInt64(this.msg.user_seq);

		// The player's own messages and a sender sequence of 0 get no prompt.
		if (userInfo.USER_SEQ == user_seq || user_seq == 0) {
			return;
		}else{
			MainDataManager.GetEquipCharManager().B(user_seq, delegate(A.UserLoginInfo cUserInfo){
				this._showUserInfo(cUserInfo);
			});
		}
	}

	public void _showUserInfo(A.UserLoginInfo cUserInfo){
		string option = A.MR.B("[00FF00]_USER_NAME_[-]을 방문 하시겠습니까?\n(해당 유저의 로비에서 친구 신청을 할 수 있습니다.)");
		option = option.Replace("_USER_NAME_", cUserInfo.USER_NAME);
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert_buddy(option, new MainViewController.confirmCallBack(visitFriend));
	}

	/// <summary>
	/// Reads the same stored message, so setMessage must have run first. The chat popup is hidden
	/// right after the defence-team request is sent.
	/// </summary>
	private void visitFriend (){
		long user_seq = Convert.ToInt64(this.msg.user_seq);
		MainDataManager.GetFriendManager().setTargetUser(user_seq);
		MainDataManager.GetLeagueManager().requestGetDefenceTeam(user_seq, delegate(List<UnitInfo> defenceList) {
			this.showDefenceTeam(defenceList);
		});
		GameObject ChattingPopup = A.RR.B ("ChattingManager/Chatting_Popup");
		if (ChattingPopup != null) {
			ChattingPopup.SetActive(false);
		}
	}

	/// <summary>
	/// The received list is not used, and the scene change relies on the team mode set just before
	/// it.
	/// </summary>
	public void showDefenceTeam(List<UnitInfo> defenceList){
		MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");
		MainDataManager.LoadLevel("LoadingScene");
	}
}
