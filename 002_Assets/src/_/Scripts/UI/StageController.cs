/*
 * Fills one stage slot from stage data and the player's progress. setStageInfo stores stageInfo
 * and writes the title, cost labels, boss art and reward icons. setUserStageInfo then shows the
 * slot as active, completed with a grade badge, or locked, and toggles the enter buttons. Both
 * read stageInfo, so setStageInfo must run first; setUserStageInfo also reads theme whenever a
 * user record exists, so setThemeInfo must precede it. The raid path runs startRaid, then the hero
 * check, the item check and _startRaid, passing through the shared next delegate so a popup's yes
 * answer can resume the chain where it stopped.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class StageController : MonoBehaviour
{
	//UI
	public GameObject ActiveObject;
	public GameObject LockObject;
	public GameObject completed;
	public GameObject ScoreA, ScoreAPlus;
	public GameObject ScoreB;
	public GameObject ScoreC;
	public UILabel stageTitle;
	/// <summary>
	/// Re-read from the manager by SetRaidBtn, setUserStageInfo, displayStageInfo and startRaid;
	/// when null, the slot is drawn locked and the raid button disabled.
	/// </summary>
	public A.UserStageInfo userStageInfo;
	
	public GameObject clearTimeLayer;
	
	public GameObject bossLayer;
	public UISprite bossThumbSprite;
	public UISprite bossFrameSprite;
	public GameObject defaultLayer;
	
	public UISprite bgSprite;
	public UISprite bgSprite2;
	public UISprite bgSprite3;

	//REWARD
	public UIGrid RewardGrid;
	public GameObject RewardPrefab;

	//TICKET
	public UILabel TicketCostLabel;
	public UILabel DisableTicketCostLabel;

	public UILabel RaidTicketCostLabel;
	public UILabel DisableRaidTicketCostLabel;

	public GameObject EnterBtnLayer;
	public GameObject EnterDisableBtnLayer;

	public GameObject RaidEnableBtnLayer;
	public GameObject RaidDisableBtnLayer;

	//Data
	A.StageInfo stageInfo;
	/// <summary>
	/// Set by startRaid just before checkInventoryCondition; checkItemInventoryCondition and
	/// doItemYes invoke it without a null check, so it must be assigned before either inventory
	/// check runs.
	/// </summary>
	System.Action next;
	A.ThemeInfo theme;

	private void OnEnable()
	{
		InitUserInfoDataManager();
	}

	private void InitUserInfoDataManager()
	{

	}

	/// <summary>
	/// Each call instantiates fresh reward icons under RewardGrid without removing earlier
	/// children, and ends by refreshing the raid button.
	/// </summary>
	public void setStageInfo(StageInfo stageInfo)
	{
		this.stageInfo = stageInfo;

		//ID 설정
		this.gameObject.name = "Stage_Slot_" + stageInfo.STAGE;

		//TITLE 설정
		stageTitle.text = stageInfo.STAGE_NO + ". " + stageInfo.STAGE_NAME;

		// 입장권
		TicketCostLabel.text = stageInfo.TICKET_COST.ToString();
		// Enabled and disabled labels get the same value, so whichever button layer is visible
		// shows the right cost.
		DisableTicketCostLabel.text = stageInfo.TICKET_COST.ToString();

		// 소탕권
		RaidTicketCostLabel.text = stageInfo.RAID_TICKET_COST.ToString();
		DisableRaidTicketCostLabel.text = stageInfo.RAID_TICKET_COST.ToString();

		// The boss layer replaces the default layer only when the thumbnail sprite, a non-empty
		// sprite name and bossLayer are all present; otherwise both layers keep their prefab
		// state.
		if(stageInfo.STAGE_TYPE == "BOSS")
		{
			if(bossThumbSprite!=null && stageInfo.BossSpriteName != string.Empty)
			{
				if(bossLayer != null)
				{
					bossLayer.SetActive(true);
					defaultLayer.SetActive(false);
					
					bossThumbSprite.spriteName = stageInfo.BossSpriteName;
					SR.B(bossFrameSprite, stageInfo.BOSS_HERO_IDX);
				}
			}
		}

		if(RewardGrid != null)
		{
			List<A.MLB> rewardList = MainDataManager.GetStageManager().ghk(stageInfo.STAGE_SEQ);

			// Rewards are deduplicated on type and value joined by an underscore: two rows of HERO
			// with value 12 both map to "HERO_12", and only the first, with its GRADE, is kept.
			Dictionary<string, MLB> rewardDic = new Dictionary<string, MLB>();
			foreach(MLB reward in rewardList)
			{
				if(!rewardDic.ContainsKey(reward.REWARD_TYPE+"_"+reward.REWARD_VALUE))
					rewardDic[reward.REWARD_TYPE+"_"+reward.REWARD_VALUE] = reward;
			}

			int count = 0;
			foreach(KeyValuePair<string, MLB> pair in rewardDic)
			{
				// Skipped before instantiation, so grade 5 rewards create no icon and use no count
				// number.
				if(pair.Value.GRADE == 5) continue;

				GameObject obj = (GameObject) Instantiate(RewardPrefab);
				obj.transform.parent = RewardGrid.transform;
				obj.transform.localPosition = new Vector3(0,0,-1);
				obj.transform.localScale = new Vector3(1, 1, 1);

				count++;
				// The running count gives names such as Stage_Reward_001, Stage_Reward_002.
				obj.name = "Stage_Reward_" + count.ToString("000");

				if(pair.Value.REWARD_TYPE == "HERO")
				{
					A.KNB reward = MainDataManager.GetStageManager().ghw(pair.Value.REWARD_VALUE);

					obj.transform.FindChild("Icon_Hero").GetComponent<UISprite>().spriteName = reward.HeroSpriteName;
					obj.transform.FindChild("Icon_Hero").gameObject.SetActive(true);

					obj.transform.FindChild("Icon_Equipment").gameObject.SetActive(false);
				}

				if(pair.Value.REWARD_TYPE == "ITEM")
				{
					Item reward = MainDataManager.GetStageManager().ghb(pair.Value.REWARD_VALUE);
					// The object was already created and numbered, so an ITEM with no lookup
					// result stays in the grid with its prefab-default icons.
					if(reward == null) continue;
					
					obj.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = reward.SPRITE_NAME;
					obj.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
					
					obj.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
				}

				if(pair.Value.REWARD_TYPE == "ESSENCE")
				{
					A.VMB reward = MainDataManager.GetStageManager().ghi(pair.Value.REWARD_VALUE);

					obj.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = reward.SPRITE_NAME;
					obj.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
					
					obj.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
				}
			}
			
			// Lays out all children just parented to the grid.
			RewardGrid.Reposition();
		}

		SetRaidBtn();
	}

	/// <summary>
	/// Returns before the manager lookup if either layer is unassigned; raiding shows as enabled
	/// only for a record whose GRADE is "4".
	/// </summary>
	void SetRaidBtn()
	{
		if(RaidEnableBtnLayer == null || RaidDisableBtnLayer == null) return;

		userStageInfo = MainDataManager.GetEquipCharManager().B(stageInfo.THEME, stageInfo.STAGE);
		
		if(userStageInfo != null && userStageInfo.GRADE == "4")
		{
			RaidEnableBtnLayer.SetActive(true);
			RaidDisableBtnLayer.SetActive(false);
		}
		else
		{
			RaidEnableBtnLayer.SetActive(false);
			RaidDisableBtnLayer.SetActive(true);
		}
	}

	/// <summary>
	/// Stored for setUserStageInfo, which reads THEME_TYPE and PRE_THEME.
	/// </summary>
	public void setThemeInfo(ThemeInfo theme)
	{
		this.theme = theme;
	}

	public A.StageInfo getStageInfo()
	{
		return stageInfo;
	}

	public void setUserStageInfo()
	{
		userStageInfo = MainDataManager.GetEquipCharManager().B(stageInfo.THEME, stageInfo.STAGE);

		// Hidden up front; only setCompletedStage turns it back on.
		clearTimeLayer.SetActive(false);
		
		bool preThemeClear = true;

		if(userStageInfo != null)
		{
			// An ELITE stage counts as open only when its PRE_THEME is marked cleared; the result
			// of gon is used without a null check.
			if(theme.THEME_TYPE == "ELITE")
			{
				StageClearInfo userEliteInfo = MainDataManager.GetEquipCharManager().gon(theme.PRE_THEME);
				preThemeClear = userEliteInfo.IS_CLEAR;
			}
		}

		// A STATUS other than ACTIVE or COMPLETED still enables the enter button but leaves the
		// slot visuals as they were.
		if(userStageInfo != null && preThemeClear)
		{
			// Enable
			if(userStageInfo.STATUS == "ACTIVE")
			{
				setActiveStage();
			}
			else if(userStageInfo.STATUS == "COMPLETED")
			{
				setCompletedStage();
			}

			EnterBtnLayer.SetActive(true);
			EnterDisableBtnLayer.SetActive(false);
		}
		else
		{
			// Disable
			setBlankStage();

			EnterBtnLayer.SetActive(false);
			EnterDisableBtnLayer.SetActive(true);
		}

		SetRaidBtn();
	}
	

	public UserStageInfo getUserStageInfo()
	{
		return userStageInfo;
	}

	private void setActiveStage()
	{
		ActiveObject.SetActive(true);
		LockObject.SetActive(false);
		completed.SetActive(false);

		// The active stage gets a yellow title; setBlankStage uses white with the same dark
		// outline.
		stageTitle.color = new Color32(255, 245, 100, 255);
	 	stageTitle.effectColor = new Color32(30, 30, 30, 255);
	 	stageTitle.effectDistance = new Vector2(2, 2);

	}

	private void setCompletedStage()
	{
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		
		ActiveObject.SetActive(false);
		LockObject.SetActive(false);
		completed.SetActive(true);

		ScoreA.SetActive(false);
		ScoreAPlus.SetActive(false);
		ScoreB.SetActive(false);
		ScoreC.SetActive(false);

		// "4" shows A+, "3" A, "2" B, "1" C; any other grade leaves all four badges hidden.
		if (userStageInfo.GRADE == "4") 
		{
			ScoreAPlus.SetActive(true);
		} 
		else if(userStageInfo.GRADE == "3")
		{
			ScoreA.SetActive(true);
		}
		else if(userStageInfo.GRADE == "2")
		{
			ScoreB.SetActive(true);
		}
		else if(userStageInfo.GRADE == "1")
		{
			ScoreC.SetActive(true);
		}

		clearTimeLayer.SetActive(true);
	}

	private void setBlankStage()
	{
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		
		ActiveObject.SetActive(false);
		LockObject.SetActive(true);
		completed.SetActive(false);

		stageTitle.color = new Color32(255, 255, 255, 255);
	 	stageTitle.effectColor = new Color32(30, 30, 30, 255);
	 	stageTitle.effectDistance = new Vector2(2, 2);
	}

	StageInfoController stageInfoController = null;
	/// <summary>
	/// Calls B(false) on the quest manager first, loads the popup from Resources under
	/// "02_01_Adventure", and re-reads the user record so the popup sees current progress.
	/// </summary>
	public void displayStageInfo() 
	{
		MainDataManager.GetQuestManager().B(false);

		GameObject popup = (GameObject) Instantiate(Resources.Load("Popup/Popup_StageInfo", typeof(GameObject)));
		popup.transform.parent = GameObject.Find("02_01_Adventure").transform;
		popup.transform.localPosition = new Vector3(0, 0, -10000);
		popup.transform.localScale = new Vector3(1, 1, 1);
		popup.name = "Popup_StageInfo";
		
		stageInfoController = popup.GetComponent<StageInfoController>();
		popup.SetActive(true);

		userStageInfo = MainDataManager.GetEquipCharManager().B(stageInfo.THEME, stageInfo.STAGE);
		
		stageInfoController.setStageInfo(stageInfo, userStageInfo);

	}

	/// <summary>
	/// Passes STAGE_SEQ to the hosting page's showStageInfo function through
	/// Application.ExternalCall.
	/// </summary>
	public void showInfomation()
	{
		GameLog.Print("SHOW : " + stageInfo.STAGE_SEQ + "  " + stageInfo.STAGE_NAME);
		Application.ExternalCall("showStageInfo", new object[] { stageInfo.STAGE_SEQ });
	}

	/// <summary>
	/// Three gates run in order, each showing a toast and stopping. First the try limit:
	/// MAX_TRY_CNT 0 means no limit, while max 3 with TRY_CNT 3 blocks. Then grade "4". Then
	/// adventure tickets against TICKET_COST.
	/// </summary>
	void startRaid()
	{
		userStageInfo = MainDataManager.GetEquipCharManager().B(stageInfo.THEME, stageInfo.STAGE);

		// 도전 횟수 확인후 Error Message
		if(stageInfo.MAX_TRY_CNT > 0 && stageInfo.MAX_TRY_CNT <= userStageInfo.TRY_CNT)
		{
			MainViewController.ToastAlert(A.MR.B("오늘의 도전 기회를 모두 사용했습니다."));
			return;
		}
		
		//A+ 등급만 소탕 가능
		if(userStageInfo.GRADE != "4")
		{
			MainViewController.ToastAlert(A.MR.B("모험을 A+로 클리어해야 소탕이 가능합니다."));
			return;
		}
		
		//티켓 수량 확인 후 Error Message
		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		if(userInfo.TICKET < stageInfo.TICKET_COST)
		{
			MainViewController.ToastAlert(A.MR.B("모험 티켓이 부족합니다."));
			return;
		}
		
		// Makes the inventory chain end in the raid itself.
		next = _startRaid;
		
		checkInventoryCondition();
	}
	
	/// <summary>
	/// With enough raid tickets (CNT at least RAID_TICKET_COST), the result popup opens with false.
	/// Otherwise a VIP player is asked to pay gems, e.g. cost 2 and CNT 1 asks for 2 gems, and
	/// confirming opens the popup with true; non-VIP players only see a toast.
	/// </summary>
	void _startRaid()
	{
		A.UserEssence ticketInfo = MainDataManager.GetEquipCharManager().gmv();

		if(ticketInfo.CNT >= stageInfo.RAID_TICKET_COST)
		{
			GameObject popup = (GameObject) Instantiate(Resources.Load("Popup/Popup_RaidResult", typeof(GameObject)));
			popup.transform.parent = A.RR.B("02_01_Adventure").transform;
			popup.transform.localPosition = new Vector3(0, 0, -50000);
			popup.transform.localScale = new Vector3(1,1,1);

			RaidResultController raidResultController = popup.GetComponent<RaidResultController>();
			raidResultController.setRaidStageInfo(stageInfo, false);
		}
		else
		{
			UserAccount userInfo = MainDataManager.GetEquipCharManager().gmn();
			if(userInfo.VIP_LV > 0)
			{
				GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
					A.MR.B("소탕 티켓이 부족합니다. 보석 _COUNT_개를 사용하여 소탕을 시작하시겠습니까?").Replace("_COUNT_", stageInfo.RAID_TICKET_COST.ToString()),
					delegate()
					{
						GameObject popup = (GameObject) Instantiate(Resources.Load("Popup/Popup_RaidResult", typeof(GameObject)));
						popup.transform.parent = A.RR.B("02_01_Adventure").transform;
						popup.transform.localPosition = new Vector3(0, 0, -50000);
						popup.transform.localScale = new Vector3(1,1,1);
						
						RaidResultController raidResultController = popup.GetComponent<RaidResultController>();
						raidResultController.setRaidStageInfo(stageInfo, true);
					});
			}
			else
			{
				MainViewController.ToastAlert(A.MR.B("소탕 티켓이 부족합니다. VIP 등급의 유저는 보석 _COUNT_개로 소탕을 시작할 수 있습니다.").Replace("_COUNT_", stageInfo.RAID_TICKET_COST.ToString()));
			}
		}
	}
	
	private void checkInventoryCondition()
	{
		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		List<UnitInfo> heroInfo = MainDataManager.GetBattleManager().gls();
		// Alerts when one free slot or fewer remains: UNIT_COUNT 50 with 49 heroes gives 50 >= 50.
		if(heroInfo.Count + 1 >= userInfo.UNIT_COUNT)
		{
			showHeroInvenAlert();
			return;
		}
		
		checkItemInventoryCondition();
	}
	
	private void showHeroInvenAlert()
	{
		// doYes continues to the item check; doNo does nothing, ending the chain.
		GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckHeroInvenPopup(doYes, doNo);
	}
	
	public void doYes()
	{
		checkItemInventoryCondition();
	}
	
	public void doNo()
	{
	}
	
	private void checkItemInventoryCondition()
	{
		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		int itemCount = MainDataManager.GetBattleManager().M();
		// Same one-slot margin for items: ITEM_COUNT 100 with 99 items triggers the alert.
		if(itemCount + 1 >= userInfo.ITEM_COUNT)
		{
			showItemInvenAlert();
			return;
		}
		
		// The only places next runs are here and doItemYes.
		next();
	}
	
	private void showItemInvenAlert()
	{
		GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(doItemYes, doItemNo);
	}
	
	public void doItemYes()
	{
		next();
	}
	
	public void doItemNo()
	{
	}
}
