/*
 * Shows one daily-stage slot: its title, ticket cost, lock state and a row of reward icons, and
 * opens the stage's info popup when the slot is used. setStageInfo must run first, because
 * setActiveStage and displayStageInfo both read the stored stageInfo. Start registers
 * setActiveStage for the level-open event, so the lock state refreshes when content unlocks later.
 * displayStageInfo checks the unlock condition and the entry cooldown kept by
 * DailyStageMainController before it builds the popup and passes it the stage and try-count data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class DailyStageController : MonoBehaviour
{
	public UISprite BGSprite;
	public GameObject LockObject;
	public GameObject ActiveObject;
	public UILabel stageTitle;
	public UserStageInfo userStageInfo;
	public UIGrid RewardGrid;
	public GameObject RewardPrefab;
	public UILabel TicketCostLabel;
	public UILabel DisableTicketCostLabel;
	/// <summary>
	/// Set only by setStageInfo; every other method here dereferences it without a null check.
	/// </summary>
	private StageInfo stageInfo;

	private void Start()
	{
		// The handler reads stageInfo, so the event is only meaningful after setStageInfo has run
		// on this slot.
		MainDataManager.instance.AddEvent(Datas.MainData.OPEN_LEVEL_COMPLETE, base.gameObject, new MEB.YBB(this.setActiveStage));
	}

	private void OnEnable()
	{
	}

	public void setStageInfo(StageInfo stageInfo)
	{
		this.stageInfo = stageInfo;
		// The stage number goes into the object name, so a slot for stage 3 is named
		// "Stage_Slot_3".
		base.gameObject.name = "Stage_Slot_" + stageInfo.STAGE;
		this.stageTitle.text = stageInfo.STAGE_NAME;
		this.TicketCostLabel.text = "x" + stageInfo.TICKET_COST.ToString();
		// Both labels get the same text, so the cost shows whether the active or the disabled look
		// is visible.
		this.DisableTicketCostLabel.text = "x" + stageInfo.TICKET_COST.ToString();
		// Sets the lock or active look right away instead of waiting for the open-level event.
		this.setActiveStage();
		if (this.RewardGrid != null)
		{
			// Gets the stage's reward list by sequence number; duplicate entries are collapsed
			// below so each distinct reward gets one icon.
			List<MLB> list = MainDataManager.GetStageManager().ghk(stageInfo.STAGE_SEQ);
			Dictionary<string, MLB> dictionary = new Dictionary<string, MLB>();
			using (List<MLB>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MLB current = enumerator.Current;
					// The key joins type and value, so two entries of type GOLD and value 100 both
					// give "GOLD_100"; only the first one is kept.
					if (!dictionary.ContainsKey(current.REWARD_TYPE + "_" + current.REWARD_VALUE))
					{
						dictionary[current.REWARD_TYPE + "_" + current.REWARD_VALUE] = current;
					}
				}
			}
			// Icons are made in the dictionary's enumeration order, and are added to the grid
			// without first removing any existing children.
			using (Dictionary<string, MLB>.Enumerator enumerator2 = dictionary.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KeyValuePair<string, MLB> current2 = enumerator2.Current;
					GameObject gameObject = UnityEngine.Object.Instantiate(this.RewardPrefab) as GameObject;
					gameObject.transform.parent = this.RewardGrid.transform;
					// Local z of -1 keeps the icon just in front of the grid's plane; the grid
					// sets x and y when it is repositioned.
					gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					// Each branch turns on exactly one of the three child icons and turns off the
					// other two, so a prefab can show hero, equipment or resource art.
					if (current2.Value.REWARD_TYPE == "HERO")
					{
						KNB heroInfo = MainDataManager.GetStageManager().ghw(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Hero").GetComponent<UISprite>().spriteName = heroInfo.HeroSpriteName;
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ITEM")
					{
						Item itemInfo = MainDataManager.GetStageManager().ghb(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = itemInfo.SPRITE_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ACCESSORY")
					{
						BMB accessoryInfo = MainDataManager.GetStageManager().ghg(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = accessoryInfo.SPRITE_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ESSENCE")
					{
						VMB essenceInfo = MainDataManager.GetStageManager().ghi(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = essenceInfo.SPRITE_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else
					{
						// Any other reward type is treated as a plain resource and takes its
						// sprite name straight from the reward entry.
						gameObject.transform.FindChild("Icon_Resource").GetComponent<UISprite>().spriteName = current2.Value.B;
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(false);
					}
				}
			}
			// Lays out all the new icons at once, after every child has been added.
			this.RewardGrid.Reposition();
		}
	}

	public StageInfo getStageInfo()
	{
		return this.stageInfo;
	}

	public UserStageInfo getUserStageInfo()
	{
		return this.userStageInfo;
	}

	private void setActiveStage()
	{
		// The same unlock query is repeated in displayStageInfo, so the slot's look and its click
		// behaviour follow one rule.
		bool flag = MainDataManager.GetStageManager().gie("STAGE", this.stageInfo.STAGE);
		if (flag)
		{
			this.LockObject.SetActive(false);
			this.ActiveObject.SetActive(true);
			// Only the unlocked branch sets colours; the locked branch leaves whatever colours are
			// already on the sprite and label.
			this.BGSprite.color = new Color32(255, 255, 255, 255);
			this.stageTitle.color = new Color32(82, 60, 38, 255);
		}
		else
		{
			this.LockObject.SetActive(true);
			this.ActiveObject.SetActive(false);
		}
	}

	public void displayStageInfo()
	{
		// Runs before the unlock check, so it happens on every click, whether the stage is locked
		// or not.
		MainDataManager.GetQuestManager().B(false);
		bool flag = MainDataManager.GetStageManager().gie("STAGE", this.stageInfo.STAGE);
		if (!flag)
		{
			ContentOpenInfo contentsOpenCondition = MainDataManager.GetStageManager().gif("STAGE", this.stageInfo.STAGE);
			if (contentsOpenCondition.CHECK_TYPE == "STAGE")
			{
				// For a stage condition, LEVEL - 1 is passed to the lookup, so a LEVEL of 5 asks
				// for entry 4. If nothing is found, no toast is shown.
				StageInfo stageInfo = MainDataManager.GetQuestManager().git(contentsOpenCondition.LEVEL - 1);
				if (stageInfo != null)
				{
					MainViewController.ToastAlert(Localizer.Translate("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageInfo.STAGE_NAME));
				}
			}
			else
			{
				// For any other check type, LEVEL is shown as the account level that is needed.
				MainViewController.ToastAlert(Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", contentsOpenCondition.LEVEL.ToString()));
			}
		}
		else
		{
			// The cooldown and try counts live on the shared stage-list controller, which is
			// looked up by path.
			DailyStageMainController component = RR.B("02_30_Daily/02_StageListPopup/01_Stage").GetComponent<DailyStageMainController>();
			// A remaining cooldown blocks the popup even when the stage is unlocked.
			if (!component.get_is_pass_cooltime())
			{
				MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
			}
			else
			{
				TryCountResult tryCntInfo = component.getTryCntInfo();
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Popup/Popup_DailyStageInfo", typeof(GameObject))) as GameObject;
				gameObject.transform.parent = GameObject.Find("02_30_Daily").transform;
				// A local z of -10000 puts the popup far in front of the other children under the
				// daily root.
				gameObject.transform.localPosition = new Vector3(0f, 0f, -10000f);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.name = "Popup_DailyStageInfo";
				DailyStageInfoController dailyStageInfoController = null;
				dailyStageInfoController = gameObject.GetComponent<DailyStageInfoController>();
				dailyStageInfoController.gameObject.SetActive(true);
				// The stage is passed before the try count.
				dailyStageInfoController.setStageInfo(this.stageInfo);
				dailyStageInfoController.setTryCntInfo(tryCntInfo);
			}
		}
	}
}
