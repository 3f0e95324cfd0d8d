/*
 * Shows a league or buddy battle defeat. Start marks the result as DEFEAT, and the first Update
 * runs battleEnd once. The result is sent through one of two requests, chosen by gpv() on the
 * opponent search result. Each reply switches the reward layers with setLayer, fills its counter
 * and reveals the buttons. The exits choose the next destination and load the loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class ResultDefeatLeagueController : MonoBehaviour
{
	public GameObject RewardLeagueLayer;

	public GameObject RewardBuddyLayer;

	public GameObject RewardVictoryLayer;

	public GameObject Badge;

	public UILabel BuddyAPT;

	public GameObject buttonLayer;

	public GameObject visitButtonLayer;

	public UILabel defenctUserLabel;

	private A.EU battleDataMgr;

	/// <summary>
	/// Stays -1 until battleEnd sets it to 0, which makes Update run battleEnd only once.
	/// </summary>
	private int grade = -1;

	private int wave = -1;

	private void Start()
	{
		GameCore.PlayerPrefsUtil.SetString("RESULT_CHK", "DEFEAT", false, false);
		this.InitDataManager();
	}

	private void Update()
	{
		if (this.grade >= 0)
		{
			return;
		}
		this.battleEnd();
	}

	private void InitDataManager()
	{
		this.battleDataMgr = MainDataManager.GetLeagueManager();
	}

	private void battleEnd()
	{
		this.wave = this.battleDataMgr.E();
		GameLog.Print("WAVE : " + this.wave);
		this.grade = 0;
		this.leagueBattleEnd();
		string text = Localizer.Translate(this.defenctUserLabel.text);
		A.ANB aNENA_SEARCH_RESULT = MainDataManager.GetLeagueManager().gck();
		text = text.Replace("_NAME_", aNENA_SEARCH_RESULT.USER_NAME);
		this.defenctUserLabel.text = text;
	}

	private void leagueBattleEnd()
	{
		long opponentUserSeq = this.battleDataMgr.D();
		int battleTime = BattleScript.instance.GetBattleTime();
		string unitIdxData = BattleScript.instance.GetUnitIdxData();
		A.ANB aNENA_SEARCH_RESULT = MainDataManager.GetLeagueManager().gck();
		// When gpv() is true, the result goes through E with the buddy handler; otherwise it goes
		// through B with the league handler. Both handlers take the same reply type.
		if (aNENA_SEARCH_RESULT.gpv())
		{
			this.battleDataMgr.E(opponentUserSeq, battleTime, unitIdxData, this.displayResultBuddy);
		}
		else
		{
			this.battleDataMgr.B(opponentUserSeq, battleTime, unitIdxData, this.displayResultStage);
		}
	}

	private void displayResultBuddy(A.HLB br)
	{
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.G);
		this.setLayer(false);
		this.setResultNumber(this.BuddyAPT, br.A_PT);
		this.showButtons();
	}

	private void showButtons()
	{
		this.buttonLayer.SetActive(true);
		// Each layer is activated and gets delayDisplay with 2 seconds through SendMessage, so a
		// component on it must handle that message.
		this.buttonLayer.SendMessage("delayDisplay", 2f);
		this.visitButtonLayer.SetActive(true);
		this.visitButtonLayer.SendMessage("delayDisplay", 2f);
	}

	/// <summary>
	/// A spinner counts up from 0 to the value; without one, the label shows + followed by the
	/// value, such as +12.
	/// </summary>
	private void setResultNumber(UILabel label, int value)
	{
		NumberSpinner component = label.GetComponent<NumberSpinner>();
		if (component != null)
		{
			component.SetValueNow(0);
			component.BeInterpolatedTo(value);
		}
		else
		{
			label.text = "+" + value;
		}
	}

	private void displayResultStage(A.HLB br)
	{
		MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.G);
		this.setLayer(true);
		this.battleDataMgr.E(br.HISTORY_LEAGUE_SEQ, br.TARGET_HISTORY_LEAGUE_SEQ);
		// The badge object is hidden when BADGE is 0, and a negative badge empties the spinner
		// prefix.
		this.Badge.SetActive(br.BADGE != 0);
		if (br.BADGE != 0)
		{
			this.setResultNumber(this.Badge.GetComponentInChildren<UILabel>(), br.BADGE);
			NumberSpinner component = this.Badge.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
			if (br.BADGE < 0 && component != null)
			{
				component.preFix = string.Empty;
			}
			if (component != null)
			{
				component.BeInterpolatedTo(br.BADGE);
			}
			else
			{
				this.Badge.GetComponentInChildren<UILabel>().text = "+" + br.BADGE;
			}
		}
		this.showButtons();
	}

	public void ok()
	{
		this.WorldMap();
	}

	private void WorldMap()
	{
		// The destination is BATTLE unless gdn() returns BATTLE_WORLDMAP_BUDDY, which maps to
		// WORLDMAP_BUDDY; null and any other value keep BATTLE.
		string text = "BATTLE";
		string battleOnechancetacticsTypeBuddy = MainDataManager.GetLeagueManager().gdn();
		if (battleOnechancetacticsTypeBuddy != null)
		{
			switch (battleOnechancetacticsTypeBuddy)
			{
			case "BATTLE_WORLDMAP_BUDDY":
				text = "WORLDMAP_BUDDY";
				break;
			}
		}
		MainDataManager.GetLeagueManager().I(text);
		MainDataManager.LoadSceneLater("LoadingScene");
	}

	public void visitOp()
	{
		long userSeq = MainDataManager.GetLeagueManager().D();
		MainDataManager.instance.setTargetUserSeq(userSeq);
		MainDataManager.instance.setLobby("LEAGUE_MAIN");
		MainDataManager.GetLeagueManager().B(userSeq, this.showDefenceTeam);
	}

	public void showDefenceTeam(List<UnitInfo> defenceList)
	{
		MainDataManager.GetLeagueManager().I("WORLDMAP_BUDDY");
		MainDataManager.LoadSceneLater("LoadingScene");
	}

	/// <summary>
	/// The buddy layer shows for buddy results and the victory layer for league results; either
	/// layer may be unassigned.
	/// </summary>
	private void setLayer(bool is_league)
	{
		if (this.RewardBuddyLayer != null)
		{
			this.RewardBuddyLayer.SetActive(!is_league);
		}
		if (this.RewardVictoryLayer != null)
		{
			this.RewardVictoryLayer.SetActive(is_league);
		}
	}
}
