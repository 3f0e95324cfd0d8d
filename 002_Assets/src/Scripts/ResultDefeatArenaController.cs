/*
 * Shows the arena defeat screen. Start marks the result as DEFEAT and caches the league manager,
 * then the first Update runs battleEnd once, which sends the battle result and fills in the
 * opponent's name. The reply fills the honor and badge counters and reveals the buttons after two
 * seconds. The buttons leave through the loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class ResultDefeatArenaController : MonoBehaviour
{
	public GameObject Honor;

	public GameObject A_Badge;

	public GameObject buttonLayer;

	public GameObject visitButtonLayer;

	public UILabel defenctUserLabel;

	private A.EU battleDataMgr;

	/// <summary>
	/// Stays -1 until battleEnd sets it to 0; Update uses it as a run-once flag.
	/// </summary>
	private int grade = -1;

	private int wave = -1;

	/// <summary>
	/// Never changed in this class, so league_ok's check always sees this initial value.
	/// </summary>
	private string result_status = "USER_RESOURCE";

	private void Start()
	{
		this.InitDataManager();
		GameCore.PlayerPrefsUtil.SetString("RESULT_CHK", "DEFEAT", false, false);
	}

	/// <summary>
	/// Start runs before the first Update, so battleDataMgr is already set when battleEnd first
	/// uses it.
	/// </summary>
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
		GameLog.Print("WAVE111 : " + this.wave);
		this.grade = 0;
		this.leagueBattleEnd();
		// The label's own text is the localization key; _NAME_ is replaced with the searched
		// opponent's USER_NAME.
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
		this.battleDataMgr.B(opponentUserSeq, battleTime, unitIdxData, this.displayResultStage);
	}

	/// <summary>
	/// Zero or negative honor empties the spinner prefix. Without a spinner, the label adds + only
	/// to positive values: 5 gives +5 and -3 gives -3.
	/// </summary>
	private void displayResultStage(A.ILB br)
	{
		MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.G);
		this.battleDataMgr.C(br.HISTORY_ARENA_SEQ, br.TARGET_HISTORY_ARENA_SEQ);
		this.Honor.SetActive(true);
		NumberSpinner component = this.Honor.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
		if (br.HONOR <= 0 && component != null)
		{
			component.preFix = string.Empty;
		}
		if (component != null)
		{
			component.BeInterpolatedTo(br.HONOR);
		}
		else
		{
			UILabel componentInChildren = this.Honor.GetComponentInChildren<UILabel>();
			string text;
			if (br.HONOR > 0)
			{
				text = "+" + br.HONOR;
			}
			else
			{
				text = br.HONOR + string.Empty;
			}
			componentInChildren.text = text;
		}
		this.A_Badge.SetActive(true);
		NumberSpinner component2 = this.A_Badge.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
		if (br.A_BADGE < 0 && component2 != null)
		{
			component2.preFix = string.Empty;
		}
		if (component2 != null)
		{
			component2.BeInterpolatedTo(br.A_BADGE);
		}
		else
		{
			this.A_Badge.GetComponentInChildren<UILabel>().text = "+" + br.A_BADGE;
		}
		this.buttonLayer.GetComponent<LateDisplayController>().delayDisplay(2f);
		this.visitButtonLayer.GetComponent<LateDisplayController>().delayDisplay(2f);
	}

	public void ok()
	{
		this.league_ok();
	}

	private void league_ok()
	{
		if (this.result_status.Equals("USER_RESOURCE"))
		{
			this.WorldMap();
		}
	}

	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}

	/// <summary>
	/// Stores the opponent as the target user and LEAGUE_MAIN as the lobby, then requests the
	/// defence team; the callback ignores the list and loads the scene.
	/// </summary>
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
}
