/*
 * Drives the pre-battle screen of a league fight. It fills in both players' details and the base
 * camp, shows the reward values, counts down a wait label and starts the battle through the league
 * manager. An opponent search runs as a callback chain, from _findOpponent to setBaseCamp to
 * NextBattleReady, which ends by calling setLeagueInfo again. When a start request succeeds the
 * panel deactivates itself, and this also stops Update from hiding the bottom and top layers each
 * frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;

public class LeagueBattleInfoController : MonoBehaviour
{
	public GameObject BottomLayer;
	public GameObject TopLayer;

	public UILabel rewardHonor;
	public UILabel rewardGold;
	public UILabel rewardBadge;
	public UILabel leagueGemCostLabel;

	public UILabel attackUserNameLabel;
	public UITexture attackUserImgTexture;
	public UISprite attackUserLeagueImgSprite;

	public UILabel defenceUserNameLabel;
	public UITexture defenceUserImgTexture;
	public UISprite defenceUserLeagueImgSprite;

	public UILabel baseCampLevelLabel;
	public UILabel baseCampNameLabel;

	public GameObject opponentInfoLayer;
	public GameObject searchingLayer;
	public UILabel waitTimeLabel;
	public int waitTime = 20;
	/// <summary>
	/// Starts true, so the countdown runs from the label's initial text as soon as Update begins.
	/// BTN_battleStart clears it.
	/// </summary>
	private bool timer = true;

	public GameObject worldmapBtnLayer;
	public GameObject findNextBtnLayer;
	public GameObject startBtnLayer;

	public BattleScript battleScript;

	private A.ANB leagueTarget;

	// Use this for initialization
	void Start () {

	}

	private float rerollTimer;
	private A.FLB battleResult;

	// Update is called once per frame
	void Update () {
		// These are forced off on every frame while this panel is active. _battleStart turns them
		// on in the same step that deactivates this object, so after that they stay visible.
		BottomLayer.SetActive(false);
		TopLayer.SetActive(false);

		timerUpdate();
	}

	public void setLeagueInfo(){
		leagueTarget = MainDataManager.GetLeagueManager().gck();

		setBaseCampInfo();
		setAttackUserInfo();
		setDefenceUserInfo();

		// Both branches end in BTN_battleStart. A revenge target skips only the reward request.
		if(leagueTarget.isRevenged) {
			BTN_battleStart();
			return;
		}

		if(MainDataManager.GetLeagueManager().B() == A.EU.BattleType.arena_league) {
			MainDataManager.GetLeagueManager().D(leagueTarget.USER_SEQ, new A.EU.NS(setReward));
		}else {
			MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ, new A.EU.NS(setReward));
		}

		BTN_battleStart();
	}


	private void setBtnLayer() {
		if(MainDataManager.GetLeagueManager().B() == A.EU.BattleType.world_league) {
			worldmapBtnLayer.SetActive(true);
			findNextBtnLayer.SetActive(true);
			startBtnLayer.SetActive(true);
			worldmapBtnLayer.transform.localPosition = new Vector3(-270, 0, 0);
			findNextBtnLayer.transform.localPosition = new Vector3(0, 0, 0);
			startBtnLayer.transform.localPosition = new Vector3(270, 0, 0);
		} else {
			worldmapBtnLayer.SetActive(true);
			findNextBtnLayer.SetActive(false);
			startBtnLayer.SetActive(true);
			worldmapBtnLayer.transform.localPosition = new Vector3(-140, 0, 0);
			startBtnLayer.transform.localPosition = new Vector3(140, 0, 0);
		}
	}

	private void startTimer() {
		timer = true;
		rerollTimer = 0;
	}

	private void timerUpdate() {
		if(timer) {
			rerollTimer += Time.deltaTime;
			// Reads the remaining seconds from the label itself, so the label must hold an
			// integer. Convert.ToInt32 throws on any other text.
			int cnt = Convert.ToInt32(waitTimeLabel.text);

			if(cnt == 0) {
				BTN_battleStart();
			} else if(rerollTimer > 1) {
				// Subtracting instead of zeroing keeps the overshoot. A frame that ends at 1.05
				// leaves 0.05, so the countdown stays in step with real time.
				rerollTimer -= 1;
				waitTimeLabel.text = (cnt - 1).ToString();
			}
		}
	}

	private void setReward(A.FLB br) {
		// BTN_findNext reads LEAGUE_COST from this stored result, so setReward must have run
		// before that button is used.
		battleResult = br;
		rewardGold.text = br.GOLD + "";
		rewardBadge.text = br.BADGE + "";

		leagueGemCostLabel.text = br.LEAGUE_COST + "";
	}

	private void setBaseCampInfo() {
		A.UserBaseCamp ubci = MainDataManager.GetUnionSkillManager().GetOtherBaseCamp();

		A.LMB info = MainDataManager.GetBaseCampDataMng().GetBaseCampVO(ubci.BASE_CAMP_IDX);
		baseCampLevelLabel.text = ubci.LEVEL.ToString();
		baseCampNameLabel.text = info != null ? info.NAME : string.Empty;
	}

	private void setAttackUserInfo() {
		A.UserLoginInfo ai = MainDataManager.GetEquipCharManager().gmq();
		A.UserInfo liv = MainDataManager.GetEquipCharManager().gmp();
		FQ.B(attackUserImgTexture, ai.IMG_URL, true);
		attackUserNameLabel.text = ai.USER_NAME;
		attackUserLeagueImgSprite.spriteName = liv.LeagueImage;
	}

	private void setDefenceUserInfo() {
		A.ANB lt = MainDataManager.GetLeagueManager().gck();

		FQ.B(defenceUserImgTexture, lt.IMG_URL, true);
		defenceUserNameLabel.text = lt.USER_NAME;

		A.YNB lbi = MainDataManager.GetStageManager().ghe(lt.LEAGUE_IDX);
		defenceUserLeagueImgSprite.spriteName = lbi.LEAGUE_IMG;
	}

	private void BTN_battleStart() {
		timer = false;

		A.ANB targetInfo = MainDataManager.GetLeagueManager().gck();
		MainDataManager.GetLeagueManager().B(targetInfo.USER_SEQ, "LEAGUE", new A.EU.MS(_battleStart));
	}

	private void _battleStart(A.VLB ret) {
		// The panel hides and hands over to battleScript only on success. On failure the message
		// is toasted and the timer stays off.
		if(ret.RESULT) {
			MainDataManager.GetLeagueManager().G(ret.RESULT_CODE);
			gameObject.SetActive(false);
			BottomLayer.SetActive(true);
			TopLayer.SetActive(true);
			battleScript.InvokeBattleReady();
		} else {
			MainViewController.ToastAlert(ret.RESULT_MSG);
		}
	}

	public void BTN_findNext() {
		A.UserInfo uui = MainDataManager.GetEquipCharManager().gmp();
		timer = false;

		// When there are not enough gems, the countdown restarts from the value the label shows
		// and no search is made.
		if(uui.GEM < battleResult.LEAGUE_COST) {
			MainViewController.ToastAlert(Localizer.Translate("리그 검색 비용이 부족합니다."));
			trueTimer();
			return;
		}

        // Images are released before the search and reloaded in NextBattleReady once a new
        // opponent is ready.
        battleScript.ReleaseImageAll();
		opponentInfoLayer.SetActive(false);
		searchingLayer.SetActive(true);
		MainDataManager.GetLeagueManager().B(false, new A.EU.QS(_findOpponent));
	}

	private void trueTimer() {
		timer = true;
		startTimer();
	}
	
	private void _findOpponent(A.ANB target) {
		if(!string.IsNullOrEmpty(target.MSG)) {
			MainViewController.ToastAlert(target.MSG);
			searchingLayer.SetActive(false);
			return;
		}

        leagueTarget = target;

		// A USER_SEQ of 0 means no opponent was found. The wait label goes back to waitTime, and
		// the alert's callback is BTN_worldmap.
		if(leagueTarget.USER_SEQ == 0) {
			waitTimeLabel.text = waitTime.ToString();
			leagueTarget = new A.ANB();
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("적당한 상대를 찾지 못했습니다.\n잠시 후 다시 시도해주세요."), BTN_worldmap, 0f);
		} else {
			MainDataManager.GetEquipCharManager().B(A.MEB.VBB.H);
			MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ);
			MainDataManager.GetLeagueManager().B(leagueTarget.IMG_URL);
			MainDataManager.GetLeagueManager().B(leagueTarget);
			// Continues in setBaseCamp, which ignores the camp it receives and requests the
			// defence list for the same USER_SEQ.
			MainDataManager.GetUnionSkillManager().RequestBaseCamp(leagueTarget.USER_SEQ, setBaseCamp);
		}
	}

	private void setBaseCamp(A.UserBaseCamp ubc) {
		MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ, new A.EU.LS(NextBattleReady));		
	}
	
	private void NextBattleReady(List<UnitInfo> defenceList) {
		battleScript.ReloadImageAll();

		setLeagueInfo();
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);
		
		opponentInfoLayer.SetActive(true);
		searchingLayer.SetActive(false);
	}

	public void BTN_worldmap() {
		// This call is made only when USER_SEQ is nonzero. It passes whether the current battle
		// type is world_league.
		if(leagueTarget.USER_SEQ != 0) {
            MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ, MainDataManager.GetLeagueManager().B() == A.EU.BattleType.world_league);
		}
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadLevel("LoadingScene");
	}
}
