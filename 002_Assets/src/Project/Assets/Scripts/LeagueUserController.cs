/*
 * Drives one league ranking row. A row marked isMine asks the user manager for the player's own
 * league data whenever it is enabled, then fills itself from the LEAGUE entry. Other rows are
 * filled by setUserInfo from a ranking record, which also picks the action buttons from the list
 * type and keeps the user for the later visit, attack and selection handlers. A row whose USER_SEQ
 * matches the logged-in player hides all its buttons and blocks its checkbox.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using A;

public class LeagueUserController : MonoBehaviour
{
	public UILabel ranking;
	public UILabel accountLabel;
	public UILabel userName;
	public UILabel honor;
	public UITexture userImage;
	public GameObject myBGLayer;
	public GameObject myBGLayer2;
	public GameObject onlineBtnLayer;
	public GameObject shieldBtnLayer;
	public GameObject attackBtnLayer;
	public GameObject attackDoneBtnLayer;
	public UISprite leagueIconSprite;
	public UILabel leagueNameLabel;
	public GameObject visitBtnLayer;

	public bool isMine = false;

	ANB user = null;
	string listType = string.Empty;

	public GameObject[] RankList;

	/// <summary>
	/// Set by setUserInfo when the row belongs to the logged-in player; setButton and selectUser
	/// read it.
	/// </summary>
	bool mySlot = false;
	/// <summary>
	/// When false, the row is for display only and selectUser always clears its checkbox.
	/// </summary>
	bool isCheckBox = true;

	void OnEnable()
	{
		//내정보
		if(isMine){
			MainDataManager.GetUserManager().B(new Action<Dictionary<string, PLB>>(setMyUserInfo));
		}
	}

	public void setMyUserInfo(Dictionary<string, PLB> result)
	{
		PLB plData;
		// Without a LEAGUE entry the row stays as it was.
		if(!result.TryGetValue("LEAGUE", out plData))return;
		
		UserLoginInfo user_profile = MainDataManager.GetEquipCharManager().gmq();
		UserLoginInfo user_account = MainDataManager.GetEquipCharManager().gmq();

		myBGLayer.SetActive(true);
		if(myBGLayer2!=null)myBGLayer2.SetActive(plData.RANKING>3);
		if(visitBtnLayer!=null)visitBtnLayer.SetActive(false);
		
		ranking.text = plData.RANKING.ToString ();
		
		if(RankList!=null && RankList.Length>0){
			RankList[0].SetActive(false);
			RankList[1].SetActive(false);
			RankList[2].SetActive(false);
			RankList[3].SetActive(false);
			// Ranks 1 to 3 pick medal objects 0 to 2, and every other rank, including 0 or a
			// negative one, picks object 3: rank 7 gives 6, which becomes 3. At least four entries
			// are expected.
			int rank_idx = (int)plData.RANKING-1;
			if(rank_idx<0 || rank_idx>2){
				rank_idx=3;
			}
			RankList[rank_idx].SetActive(true);
		}
		
		userName.text = user_profile.USER_NAME;
		
		honor.text = plData.SCORE.ToString();

		if(accountLabel!=null){
			accountLabel.text = "LV"+user_account.ACCOUNT_LV;
		}

		FQ.B(userImage, user_profile.IMG_URL, true);

		if(leagueIconSprite!=null){
			UserInfo pl = MainDataManager.GetEquipCharManager().gmp();
			YNB ld = MainDataManager.GetStageManager().ghe(pl.LEAGUE_IDX);
			
			leagueIconSprite.spriteName = ld.LEAGUE_IMG;
			leagueNameLabel.text = ld.LEAGUE_NAME;
		}
		
	}
	
	public void setUserInfo(ANB User, string listType)
	{
		this.listType = listType;

		UserLoginInfo user_profile = MainDataManager.GetEquipCharManager().gmq();
		if (User.USER_SEQ == user_profile.USER_SEQ)
		{
			myBGLayer.SetActive(true);
			if(myBGLayer2!=null)myBGLayer2.SetActive(User.RANK>3);
			if(visitBtnLayer!=null)visitBtnLayer.SetActive(false);
			mySlot = true;
		}
		else
		{
			myBGLayer.SetActive(false);
			mySlot = false;
		}

		user = User;
		
		ranking.text = User.RANK.ToString();
		
		if(RankList!=null && RankList.Length>0){
			RankList[0].SetActive(false);
			RankList[1].SetActive(false);
			RankList[2].SetActive(false);
			RankList[3].SetActive(false);
			int rank_idx = User.RANK-1;
			if(rank_idx<0 || rank_idx>2){
				rank_idx=3;
			}
			RankList[rank_idx].SetActive(true);
		}
		
		userName.text = User.USER_NAME;
		
		honor.text = User.HONOR.ToString();

		if(accountLabel!=null){
			accountLabel.text = "LV"+User.ACCOUNT_LV;
		}
		
		FQ.B(userImage, User.IMG_URL, true);

		// Friend rows offer attack only when IS_FIGHT is 0 and otherwise show the done marker.
		// MyRank rows show the shield when one is active, and otherwise online or attack depending
		// on LOGIN. Any other list type shows no buttons.
		switch (listType) {
		case "Friend":
			setButton (false, User.IS_FIGHT == 0, false, true);
			break;
			
		case "MyRank":
			bool is_shield = isShield ();
			if(is_shield){
				setButton(false, false, true, false);
			}else if(User.LOGIN==1){
				//접속 중
				setButton(true, false, false);
			}else{
				setButton(false, true, false);
			}
			break;
		default:
			setButton(false, false, false);
			break;
		}

		if(leagueIconSprite!=null){
			YNB ld = MainDataManager.GetStageManager().ghe(User.LEAGUE_IDX);
			
			leagueIconSprite.spriteName = ld.LEAGUE_IMG;
			leagueNameLabel.text = ld.LEAGUE_NAME;
		}
	}

	bool isShield(){
		// Both times come from the record, so the device clock plays no part. A missing end time
		// means there is no shield.
		if (string.IsNullOrEmpty (user.SHIELD_END_AT))
			return false;
		
		DateTime d = DateTime.Parse (user.SHIELD_END_AT);
		DateTime now = DateTime.Parse (user.CURRENT_AT);
		//현재시간 이 쉴드시간 보다 적음. == 아직시간이 남음.
		return d > now; 
	}

	void setButton(bool online, bool attack, bool shield, bool is_check_fight = false)
	{
		if (mySlot) { //내 정보를 보여주는슬롯은 버튼을 다 없애줌.
			// is_check_fight is cleared too, so the done marker is left untouched on the player's
			// own row.
			is_check_fight = attack = shield = online = false;
		}

		if (onlineBtnLayer != null) {
			onlineBtnLayer.SetActive (online);
		}
		if (attackBtnLayer != null) {
			attackBtnLayer.SetActive (attack);
		}
		if (shieldBtnLayer != null) {
			shieldBtnLayer.SetActive (shield);
		}

		// The done marker is set only when asked for, and then shows exactly when attack is
		// hidden.
		if (is_check_fight) {
			if(attackDoneBtnLayer!=null)attackDoneBtnLayer.SetActive(!attack);
		}

	}

	public ANB getUserInfo()
	{
		return this.user;
	}

	public void setCheckBox(bool check)
	{
		this.isCheckBox = check;
	}

	public void selectUser()
	{
		if(this.gameObject.GetComponent<UICheckbox>()==null)return;

		if (isCheckBox) {

			if (mySlot) {
				//내슬롯은 선택 불가 처리
				this.gameObject.GetComponent<UICheckbox> ().isChecked = false;
			}

		} else {
			this.gameObject.GetComponent<UICheckbox> ().isChecked = false; //보여주기 용도이기때문에 무조건체크불가
		}

	}


	public void visitFriendLobby()
	{
		MainDataManager.GetFriendManager().setTargetUser(user.USER_SEQ);
		// The route carries the list type, for example LEAGUE_Friend, and the defence team request
		// calls back into showDefenceTeam.
		MainDataManager.GetFriendManager().setRoute("LEAGUE_" + listType);
		long seq = user.USER_SEQ;

		MainDataManager.GetLeagueManager().requestGetDefenceTeam(seq, new EU.LS(showDefenceTeam));
	}

	/// <summary>
	/// The returned list is not used here. The league manager is switched to the lobby defence
	/// setup and the loading scene is opened.
	/// </summary>
	public void showDefenceTeam(List<UnitInfo> defenceList)
	{
		//로비방어덱 LOAD
		MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");
		MainDataManager.gotoScene("LoadingScene");
	}

	public void attackUser()
	{
		TryCountResult pl = MainDataManager.instance.getBossTryCount("LEAGUE", 0);

		GameObject PopUp_LeagueInfo = (GameObject)Instantiate(Resources.Load("Popup/Popup_LeagueInfo", typeof(GameObject)));
		// The popup is attached to the scene object named 03_Plunder. That object must exist, or
		// GameObject.Find returns null and the parent assignment throws.
		PopUp_LeagueInfo.transform.parent = GameObject.Find("03_Plunder").transform;
		PopUp_LeagueInfo.transform.localPosition = new Vector3(0, 0, -15000);
		PopUp_LeagueInfo.transform.localScale = new Vector3(1, 1, 1);
		PopUp_LeagueInfo.name = "Popup_LeagueInfo";
		
		PopupLeagueInfoController playerLeagueInfoController = null;
		playerLeagueInfoController = PopUp_LeagueInfo.GetComponent<PopupLeagueInfoController>();
		playerLeagueInfoController.gameObject.SetActive (true);
		
		// The opponent passed in is the row's stored user, so setUserInfo must have run first.
		playerLeagueInfoController.setOpponentInfo(user, false);
		playerLeagueInfoController.setTryCntInfo (pl);
	}

	public void attackUserDone()
	{
		MainViewController.ToastAlert (MR.B("내일 다시 전투 가능합니다."));
	}
}
