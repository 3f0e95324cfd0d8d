/*
 * Runs the real-time arena matchmaking popup over the A.BR message channel. On enable it
 * subscribes to that channel, starts a countdown from A.BR.TIME_OUT, and sends ROOM_REQUEST. A
 * ROOM_RESPONSE reply stores the battle id and sends ROOM_INFO back. ROOM_INFO lists the members,
 * and once two are present the owner sends ROOM_START. ROOM_START looks up the opponent and starts
 * the battle. If the countdown reaches zero, it falls back to findArenaOpponent, first leaving the
 * room if any packet has arrived.
 */
using UnityEngine;
using System;
using GameCore;

public class ArenaRealTimeController : MonoBehaviour {

	/// <summary>
	/// Taken from the server message in sendRoomInfo and reused in exit and start packets and in
	/// the G call before battle.
	/// </summary>
	private string	 battle_id = string.Empty;
	public string[]  arenaUsers;

	public LeagueBattleStartController leagueBattleStartController;


	public UILabel waitTimeLabel;

	/// <summary>
	/// Stored by exitRoom and run when the server's ROOM_EXIT arrives after the timer has stopped.
	/// </summary>
	private Action cb = null;
	private bool isOwner = false;
	private bool timer = false;
	/// <summary>
	/// Seconds accumulated since the last one-second tick of the countdown.
	/// </summary>
	private float d;
	/// <summary>
	/// Set by the server's ROOM_EXIT; afterwards exitRoom runs its callback directly without
	/// sending.
	/// </summary>
	private bool isRoomExit = false;
	/// <summary>
	/// True once any private packet arrives, meaning the client is in a room and must exit it on
	/// timeout.
	/// </summary>
	private bool isSendPacket = false;
	// Use this for initialization
	void OnEnable () 
	{
		
		this.isOwner = false;
		this.isRoomExit = false;
		this.isSendPacket = false;
		this.battle_id = string.Empty;

		// Added here and removed in OnDisable, so repeated activation does not stack handlers.
		A.BR.instance ().E += this.roomMessageListener;
		A.BR.instance ().DataReceived += this.privateMessageListner;

		// The countdown value lives in the label text itself; timerUpdate parses it every frame.
		waitTimeLabel.text = A.BR.TIME_OUT.ToString ();
		this.startTimer ();

		this.setStageInfo();
	}

	void OnDisable () {
		A.BR.instance ().E -= this.roomMessageListener;
		A.BR.instance ().DataReceived -= this.privateMessageListner;
	}

	void Update(){
		this.timerUpdate ();
	}



	private void startTimer(){
		this.timer = true;
		this.d = 0;
	}

	private void timerUpdate(){
		if (timer) {

			this.d = this.d + Time.deltaTime;

			int sec = Convert.ToInt32(waitTimeLabel.text);
			if (sec == 0) {
				this.timer = false;
				// On timeout the timer stops first, so ROOM_EXIT handling can then run the stored
				// callback.
				if(this.isSendPacket)
					this.exitRoom(leagueBattleStartController.findArenaOpponent);
				else
					leagueBattleStartController.findArenaOpponent();
			}else{
				// Subtracting one keeps the fractional remainder so ticks don't drift; d = 1.02
				// becomes 0.02.
				if(this.d > 1){
					this.d--;
					waitTimeLabel.text = ( sec - 1 ) .ToString ();
				}
			}
		}
	}
	
	public void setStageInfo(){
		// A zero-length array from the inspector is replaced so the two slots below exist.
		if (this.arenaUsers.Length == 0) {
			this.arenaUsers = new string[2];
		} 
		
		this.arenaUsers [0] = null;
		this.arenaUsers [1] = null;
		
		this.sendRoomRequest ();		
	}


	private void roomMessageListener ( A.BR.QQ msg )
	{
		GameLog.Print("Room Message : " + msg.stage); 
		GameLog.Print( msg ); 
	}

	private void privateMessageListner ( A.BR.PQ msg )
	{ // 실시간 방에 들어간 이후 패킷들
		// Set before the active check, so a packet received while hidden still marks the room as
		// joined.
		this.isSendPacket = true;
		GameLog.Print("RECEIVE ARENA REAL TIME ROOM MSG: " + msg.type);
		GameLog.Print( msg ); 
		if ( ! this.gameObject.activeSelf ) 
			return;

		// Not part of the else-if chain, so the type is still tested against the cases below after
		// the exit is sent.
		if( msg.type == "ARENA_DISABLED" ) // 아레나의 대전 시간이 아닐때 받는 패킷.
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert( Localizer.Translate("점검 시간 동안 아레나 대전 입장이 제한됩니다.\n불편을 드려 죄송합니다.") );

			this.exitRoom (null);
		}

		if ( msg.type == "ROOM_RESPONSE" ) { // 서버에서 방 정보 묻는 패킷
			this.sendRoomInfo( msg );

		} else if ( msg.type == "ROOM_RESPONSE_OWNER" ) { // owner 패킷
			this.sendRoomInfo( msg );
			// Only the client told it owns the room may send ROOM_START.
			this.isOwner = true;

		} else if ( msg.type == "ROOM_INFO" ) { // 받은 방정보 패킷 ( 현재 방에 있는사람 )
			this.setRoomInfo( msg );

		} else if ( msg.type == "ROOM_START" ) { // 방장이 보내는 방에서 게임시작 패킷
			_StartBattle();

		} else if ( msg.type == "ROOM_EXIT" ) { // 방에서 나가라는 패킷 ~ 방나갈 준비~
			this.isRoomExit = true;
			// While the countdown runs, ROOM_EXIT only records the exit. A later exitRoom call
			// then runs its callback without sending.
			if( !this.timer )
			{
				if(this.cb != null)
				{
					this.cb();
				}
				else
				{
					this.closePop ();
				}
			}
		}
	}
	
	public void exitRoom(){
		// The popup closes at once, without waiting for the server's ROOM_EXIT.
		this.exitRoom (null);
		this.closePop ();
	}

	public void exitRoom( Action cb )
	{
		// Once the server has already ended the room, the callback runs immediately and nothing is
		// sent.
		if (this.isRoomExit) {
			if(cb != null)
				cb();
			return;
		} else 			
		this.timer = false;
		this.cb = cb;

		A.UserAccount userInfo = MainDataManager.getUserData ().getUserBaseInfo ();
		
		A.BR.QQ Datas = new A.BR.QQ ();
		Datas.battle_id = this.battle_id;
		Datas.type		= "ROOM_EXIT";
		Datas.stage		= "1";
		Datas.user_seq	= userInfo.USER_SEQ.ToString ();
		
		A.BR.instance ().SendMessage ( Datas );

	}

	public void closePop()
	{
		/// UI 초기화
		this.timer = false;
		// Deactivating triggers OnDisable, which unsubscribes; the label is reset for the next
		// opening.
		this.gameObject.SetActive (false);
		waitTimeLabel.text = A.BR.TIME_OUT.ToString();
	}

	
	/** 
	 * 방참여 요청하기 
	 */
	private void sendRoomRequest(){ //rtmsg패치
		GameLog.Print("SEND ROOM REQUEST");
		
		A.UserAccount userInfo = MainDataManager.getUserData ().getUserBaseInfo ();
		
		A.BR.QQ Datas = new A.BR.QQ ();
		Datas.type = "ROOM_REQUEST";
		Datas.stage = "1";
		Datas.user_seq = userInfo.USER_SEQ.ToString ();

		A.BR.instance ().SendMessage ( Datas );
	}
	
	/**
	 * 방정보 요청에 보내기 
	 */
	private void sendRoomInfo( A.BR.PQ msg ){ //rtmsg패치
		GameLog.Print("SEND ROOM INFO!");
		A.UserAccount userInfo = MainDataManager.getUserData ().getUserBaseInfo ();
		
		A.BR.QQ Datas = new A.BR.QQ ();
		Datas.type		= "ROOM_INFO";
		Datas.stage 	= "1";
		Datas.battle_id	= msg.message;
		this.battle_id = msg.message;
		Datas.user_seq  = userInfo.USER_SEQ.ToString ();
		
		A.BR.instance ().SendMessage ( Datas );
	}
	
	/** 
	 * 현재 방정보  
	 */
	private void setRoomInfo( A.BR.PQ msg ){ //rtmsg패치
		GameLog.Print("roomInfo : " + msg.message );
		
		RoomInfo roomInfo = LitJson2.JsonMapper.ToObject<RoomInfo>(msg.message);
		
		int i = 0;
		GameLog.Print("isOwner : " + isOwner);

		foreach (string seq in roomInfo.users) {
			GameLog.Print("idx : " + i + " // user_seq : " + seq);
			
			this.arenaUsers[i] = seq;	
			i++;

		}
		
		// Only the owner starts the battle, and only when exactly two members were listed.
		if ( this.isOwner && i == 2 ) {// 2명이상 보내면 안됨
			this.StartBattle ();
		}
	}
	
	/** 
	 * [방장]
	 * 2명 모이면 방장이 배틀 시작 요청!
	 */
	public void StartBattle(){ //rtmsg패치
		A.UserAccount userInfo = MainDataManager.getUserData ().getUserBaseInfo ();
		
		A.BR.QQ Datas = new A.BR.QQ ();
		Datas.type 	 = "ROOM_START";
		Datas.stage  = "1";
		Datas.battle_id = this.battle_id;
		Datas.user_seq  = userInfo.USER_SEQ.ToString ();
		
		A.BR.instance ().SendMessage ( Datas );
	}
	
	/** 
	 * 배틀시작! 
	 */
	public void _StartBattle(){
		this.timer = false;
		
		A.UserAccount userInfo = MainDataManager.getUserData ().getUserBaseInfo ();
		
		foreach (string u in arenaUsers) {
			
			// The first member whose sequence differs from the local user's is taken as the
			// opponent; C receives that sequence with _setTargetInfo as callback.
			if ( userInfo.USER_SEQ.ToString () != u )
			{	// 참여자들의 USER_SEQ가 서버로부터 넘어옴

				MainDataManager.GetFriendManager ().C (Convert.ToInt64(u), _setTargetInfo );
				break;
			}
		}
	}

	private void _setTargetInfo(A.ANB userInfo)
	{
		// G is called with the stored battle id before the battle starts.
		MainDataManager.GetLeagueManager().G(this.battle_id);

		leagueBattleStartController.StartRealTimeBattle (userInfo);
	}
	
	
	/// <summary>
	/// Target type for LitJson mapping of the ROOM_INFO message; field names must match the JSON
	/// keys.
	/// </summary>
	public class RoomInfo{
		public string				battle_id;
		public System.Collections.Generic.List<string>	users;
		public string				stage;
		
	}
}
