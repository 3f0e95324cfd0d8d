/*
 * Drives the infinite-dungeon entry screen, with battle theme and stage fixed at 20000. It shows
 * the ticket cost, the player's best kill count and a live countdown to the next reset. Starting a
 * battle checks the hero selection and ticket balance first. The entry calls are chained through
 * callbacks: StartBattle, _startBattle(), _cbStartBattle, then the _startBattle(MNB) overload. A
 * paid revival of all heroes is limited by a daily try count kept in infiniteTryCntInfo. Three
 * buttons switch between the reward, world ranking and friend ranking layers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class DungeonStartController : MonoBehaviour
{
	public UILabel ticketCostLabel;

	public GameObject SceneManager;

	public UILabel killCountLabel;

	public GameObject rewardLayer;

	public GameObject worldRankLayer;

	public GameObject frRankLayer;

	public UILabel infiniteTodayResetCountLabel;

	public UILabel ResetRemainLabel;

	public InfiniteHeroListController heroListController;

	public InfiniteRewardListController rewardListController;

	private StageInfo stageInfo;

	private bool is_free;

	/// <summary>
	/// Latest kill result stored by _setMyKillCnt. Update reads its timestamps and sets it to null
	/// once the reset time has passed.
	/// </summary>
	private MNB kill;

	/// <summary>
	/// Starts as an instance, so resetInfinite can read counts before checkInfiniteResetCount has
	/// stored a manager result.
	/// </summary>
	private TryCountResult infiniteTryCntInfo = new TryCountResult();

	private void Start()
	{
		initInfiniteDungeon();
		MainDataManager.GetEquipCharManager().B(MEB.WBB.I, base.gameObject, checkInfiniteResetCount);
	}

	private void OnEnable()
	{
		// Runs on every enable, so the free flag is cleared and the kill count and reset count are
		// reloaded each time the screen appears.
		is_free = false;
		setMyKillCnt();
		checkInfiniteResetCount();
	}

	/// <summary>
	/// A true RESULT makes entry free and shows a cost of 0. Otherwise the current stage's
	/// TICKET_COST is shown.
	/// </summary>
	private void _isFree(VLB ret)
	{
		if (ret.RESULT)
		{
			is_free = true;
			ticketCostLabel.text = "0";
		}
		else
		{
			ticketCostLabel.text = string.Concat(stageInfo.TICKET_COST);
		}
	}

	private void Update()
	{
		// Update does nothing until a kill result with both timestamps has arrived.
		if (kill == null)
		{
			return;
		}
		if (kill.RESET_AT == string.Empty || kill.CURRENT_AT == null)
		{
			return;
		}
		DateTime dateTime = DateTime.ParseExact(kill.RESET_AT, "yyyyMMddHHmmss", null);
		DateTime dateTime2 = DateTime.Parse(kill.CURRENT_AT);
		// Remaining time is the server reset time minus the server time at fetch, minus the time
		// elapsed on this client since the fetch. Example: a reset 2 h after CURRENT_AT, fetched
		// 30 min ago, gives 1:30:00.
		TimeSpan timeSpan = dateTime - dateTime2 - (DateTime.Now - kill.CLIENT_CURRENT_AT);
		string text = string.Empty;
		// Example: 1 day 3 h 20 min shows days 1 and hours 3, dropping the minutes. Under a day
		// the format is HH:MM:SS.
		if (timeSpan.Days > 0)
		{
			text = Localizer.Translate("_DAY_일 _HOURS_시간 남음").Replace("_DAY_", string.Concat(timeSpan.Days)).Replace("_HOURS_", timeSpan.Hours.ToString());
		}
		else if (timeSpan.TotalSeconds > 0.0)
		{
			text = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
		}
		else
		{
			text = Localizer.Translate("무한던전 리셋완료");
			// Clearing kill stops the countdown until the setMyKillCnt callback stores a fresh
			// result.
			kill = null;
			setMyKillCnt();
		}
		ResetRemainLabel.text = text;
	}

	private void initInfiniteDungeon()
	{
		List<ThemeInfo> themeInfoList = MainDataManager.GetQuestManager().E();
		// Needs the theme list to be non-empty.
		ThemeInfo cur_theme_info = themeInfoList[0];
		PlayerPrefsUtil.SetInt("THEME", 20000);
		MainDataManager.GetQuestManager().giu(20000);
		MainDataManager.GetQuestManager().B(cur_theme_info);
		stageInfo = MainDataManager.GetQuestManager().B(20000, 20000);
		// OnEnable runs before Start and clears is_free. So this shows the stage cost unless
		// _isFree has set the flag in between.
		if (is_free)
		{
			ticketCostLabel.text = "0";
		}
		else
		{
			ticketCostLabel.text = string.Concat(stageInfo.TICKET_COST);
		}
		PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE);
		PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME);
	}

	/// <summary>
	/// Replaces the stage and the saved battle stage and theme. StartBattle later overwrites the
	/// saved pair with 20000.
	/// </summary>
	public void setStageInfo(StageInfo stageInfo, UserStageInfo userStageInfo)
	{
		this.stageInfo = stageInfo;
		ticketCostLabel.text = string.Concat(stageInfo.TICKET_COST);
		PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE);
		PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME);
	}

	public StageInfo getStage()
	{
		return stageInfo;
	}

	public void StartBattle()
	{
		List<long> infiniteUnitList = heroListController.getInfiniteUnitList();
		// Checks happen in order: at least one hero must be selected, then the ticket balance must
		// cover TICKET_COST.
		if (infiniteUnitList.Count == 0)
		{
			MainViewController.ToastAlert(Localizer.Translate("무한던전에서 사용할 영웅을 선택하세요"));
			return;
		}
		A.UserInfo userResourceInfo = MainDataManager.GetEquipCharManager().gmp();
		if (userResourceInfo.TICKET < stageInfo.TICKET_COST)
		{
			MainViewController.ToastAlert(Localizer.Translate("티켓이 부족합니다."));
			return;
		}
		PlayerPrefsUtil.SetInt("BATTLE_STAGE", 20000);
		PlayerPrefsUtil.SetInt("BATTLE_THEME", 20000);
		_startBattle();
	}

	public void _startBattle()
	{
		MainDataManager.GetLeagueManager().B(EU.BattleType.dungeon_infinite);
		MainDataManager.GetLeagueManager().C((UnitInfo)null);
		MainDataManager.GetLeagueManager().C(20000, 20000, _cbStartBattle);
	}

	private void _cbStartBattle()
	{
		MainDataManager.GetQuestManager().B(20000, 20000, _startBattle);
	}

	private void _startBattle(MNB result)
	{
		if (result.RESULT)
		{
			// The hero list is read again here, so a selection change made while the request was
			// pending is what the battle gets.
			List<long> infiniteUnitList = heroListController.getInfiniteUnitList();
			MainDataManager.GetBattleManager().B(infiniteUnitList, delegate
			{
				MainDataManager.GetLeagueManager().G(result.RESULT_CODE);
				MainDataManager.GetLeagueManager().B(result.MAX_KILL);
				MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
				// SendMessage invokes a ChangeScene method on the components of the SceneManager
				// GameObject.
				SceneManager.SendMessage("ChangeScene");
			});
		}
		else if (result.ALERT)
		{
			string msg = string.Empty;
			// Known server codes get specific messages. A result without ALERT falls through to
			// the generic toast below.
			switch (result.RESULT_CODE)
			{
			case "E_STAGE_CHECK_TIME":
				msg = "점검 시간 동안 무한 던전 입장이 제한됩니다.\n불편을 드려 죄송합니다.";
				break;
			case "E_STAGE_RANKING_INFO":
				msg = "랭킹 정보 조회 중 오류가 발생했습니다.";
				break;
			case "E_STAGE_RANKING_INIT":
				msg = "랭킹 초기화 작업 중으로 무한 던전 진입이 불가능합니다.";
				break;
			case "E_STAGE_TICKET":
				msg = "스테이지 입장 티켓이 부족합니다.";
				break;
			case "E_STAGE_UPDATE_TIME_TICKET":
				msg = "티켓 업데이트 시간 변경 중 오류가 발생했습니다.";
				break;
			case "E_STAGE_USE_TICKET":
				msg = "스테이지 입장 티켓 차감 중 오류가 발생했습니다.";
				break;
			}
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate(msg));
		}
		else
		{
			MainViewController.ToastAlert(Localizer.Translate("스테이지 진입시 오류가 발생했습니다. 티켓이 부족할 수 있습니다."));
		}
	}

	private void setMyKillCnt()
	{
		// The hero selection is cleared right away, without waiting for the kill result callback.
		MainDataManager.GetEquipCharManager().B(_setMyKillCnt);
		heroListController.initSelectedList();
	}

	private void _setMyKillCnt(MNB kill)
	{
		this.kill = kill;
		if (kill.IS_RELOAD_UNIT)
		{
			MainDataManager.GetBattleManager().B(TBB.GZ.B);
		}
		killCountLabel.text = kill.MAX_KILL.ToString();
		// Reward entries are marked against MAX_KILL, the best kill count.
		rewardListController.setRewardPassed(kill.MAX_KILL);
	}

	public void BTN_setReward()
	{
		// Each of the three buttons leaves exactly one of the three layers active.
		rewardLayer.SetActive(true);
		worldRankLayer.SetActive(false);
		frRankLayer.SetActive(false);
	}

	public void BTN_showFrRanking()
	{
		rewardLayer.SetActive(false);
		worldRankLayer.SetActive(false);
		frRankLayer.SetActive(true);
	}

	public void BTN_setWorldRanking()
	{
		rewardLayer.SetActive(false);
		worldRankLayer.SetActive(true);
		frRankLayer.SetActive(false);
	}

	private void checkInfiniteResetCount()
	{
		TryCountResult tryCntInfo = MainDataManager.GetEquipCharManager().gnr("INFINITERESET");
		// A null result leaves the previous info and label unchanged.
		if (tryCntInfo == null)
		{
			return;
		}
		infiniteTryCntInfo = tryCntInfo;
		if (infiniteTodayResetCountLabel != null)
		{
			// Shows remaining over maximum. For example, MAX_TRY_CNT 3 and TRY_CNT 1 give "2/3".
			infiniteTodayResetCountLabel.text = string.Concat(infiniteTryCntInfo.MAX_TRY_CNT - infiniteTryCntInfo.TRY_CNT, "/", infiniteTryCntInfo.MAX_TRY_CNT);
		}
	}

	public void resetInfinite()
	{
		// Checks run in order: daily limit, revivable units, then confirmation, then the asset
		// check inside the confirm callback, and only then the reset request.
		if (infiniteTryCntInfo.TRY_CNT >= infiniteTryCntInfo.MAX_TRY_CNT)
		{
			MainViewController.ToastAlert(Localizer.Translate("오늘 부활 횟수를 모두 사용하였습니다."));
			return;
		}
		int unitCount = MainDataManager.GetBattleManager().gmk();
		// Cost scales with the unit count. For example, a per-unit cost of 10 with 4 units gives
		// 40. It is computed before the zero-unit check but used only after it.
		int cost = MainDataManager.GetStageManager().cjf.infiniteResetCost * unitCount;
		if (unitCount == 0)
		{
			MainViewController.ToastAlert(Localizer.Translate("부활 가능한 영웅이 없습니다."));
			return;
		}
		string costTypeName = null;
		switch (MainDataManager.GetStageManager().cjf.infiniteResetCostType)
		{
		case "GEM":
			costTypeName = "보석";
			break;
		case "GOLD":
			costTypeName = "골드";
			break;
		}
		string maxCnt = infiniteTryCntInfo.MAX_TRY_CNT.ToString();
		int remain = infiniteTryCntInfo.MAX_TRY_CNT - infiniteTryCntInfo.TRY_CNT;
		string remainCnt = remain.ToString();
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("_COST_TYPE_ _COST_개를 사용하여 영웅들을 모두 부활시키시겠습니까?\n오늘 가능(_CNT_/_MAX_)").Replace("_COST_TYPE_", Localizer.Translate(costTypeName)).Replace("_COST_", cost.ToString()).Replace("_CNT_", remainCnt)
			.Replace("_MAX_", maxCnt), delegate
		{
			// Assets are checked when the player confirms, not when the dialog opens.
			if (!Protocol.sendCheckEnoughAssets(MainDataManager.GetStageManager().cjf.infiniteResetCostType, cost))
			{
				switch (MainDataManager.GetStageManager().cjf.infiniteResetCostType)
				{
				case "GEM":
					MainViewController.ToastAlert(Localizer.Translate("보석이 부족합니다"));
					break;
				case "GOLD":
					MainViewController.ToastAlert(Localizer.Translate("골드가 부족합니다"));
					break;
				}
			}
			else
			{
				MainDataManager.GetEquipCharManager().H(cbResetInfinite);
			}
		});
	}

	private void cbResetInfinite(VLB result)
	{
		if (result.RESULT)
		{
			// The try count is refetched first, so the label and the next limit check use the new
			// count.
			checkInfiniteResetCount();
			MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
			MainDataManager.GetBattleManager().B(delegate()
			{
				MainViewController.ToastAlert(Localizer.Translate("모든 영웅이 부활하였습니다."));
			});
		}
		else if (result.RESULT_CODE == "E_USER_RESOURCE_EXCESS_RESET_COUNT")
		{
			MainViewController.ToastAlert(Localizer.Translate("오늘 부활 횟수를 모두 사용하였습니다."));
		}
		else
		{
			MainViewController.ToastAlert(Localizer.Translate("영웅 부활 중 오류가 발생했습니다."));
		}
	}
}
