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
	private StageInfo stageInfo;

	private void Start()
	{
		MainDataManager.instance.AddEventListener(MainDataEvent.EventType.RESET_CONTENERS, base.gameObject, new MainDataEvent.ChangedContentsCallBack(this.setActiveStage));
	}

	private void OnEnable()
	{
	}

	public void setStageInfo(StageInfo stageInfo)
	{
		this.stageInfo = stageInfo;
		base.gameObject.name = "Stage_Slot_" + stageInfo.STAGE;
		this.stageTitle.text = stageInfo.STAGE_NAME;
		this.TicketCostLabel.text = "x" + stageInfo.TICKET_COST.ToString();
		this.DisableTicketCostLabel.text = "x" + stageInfo.TICKET_COST.ToString();
		this.setActiveStage();
		if (this.RewardGrid != null)
		{
			List<RewardInfo> list = MainDataManager.instance.getDailyStageReward(stageInfo.STAGE_SEQ);
			Dictionary<string, RewardInfo> dictionary = new Dictionary<string, RewardInfo>();
			using (List<RewardInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					RewardInfo current = enumerator.Current;
					if (!dictionary.ContainsKey(current.REWARD_TYPE + "_" + current.REWARD_VALUE))
					{
						dictionary[current.REWARD_TYPE + "_" + current.REWARD_VALUE] = current;
					}
				}
			}
			using (Dictionary<string, RewardInfo>.Enumerator enumerator2 = dictionary.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KeyValuePair<string, RewardInfo> current2 = enumerator2.Current;
					GameObject gameObject = UnityEngine.Object.Instantiate(this.RewardPrefab) as GameObject;
					gameObject.transform.parent = this.RewardGrid.transform;
					gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					if (current2.Value.REWARD_TYPE == "HERO")
					{
						HeroInfo heroInfo = MainDataManager.instance.getHeroInfo(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Hero").GetComponent<UISprite>().spriteName = heroInfo.ICON_NAME;
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ITEM")
					{
						Item itemInfo = MainDataManager.instance.getItemInfo(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = itemInfo.ICON_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ACCESSORY")
					{
						AccessoryInfo accessoryInfo = MainDataManager.instance.getAccessoryInfo(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = accessoryInfo.ICON_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else if (current2.Value.REWARD_TYPE == "ESSENCE")
					{
						EssenceInfo essenceInfo = MainDataManager.instance.getEssenceInfo(current2.Value.REWARD_VALUE);
						gameObject.transform.FindChild("Icon_Equipment").GetComponent<UISprite>().spriteName = essenceInfo.ICON_NAME;
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(false);
					}
					else
					{
						gameObject.transform.FindChild("Icon_Resource").GetComponent<UISprite>().spriteName = current2.Value.SpriteName;
						gameObject.transform.FindChild("Icon_Resource").gameObject.SetActive(true);
						gameObject.transform.FindChild("Icon_Hero").gameObject.SetActive(false);
						gameObject.transform.FindChild("Icon_Equipment").gameObject.SetActive(false);
					}
				}
			}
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
		bool flag = MainDataManager.instance.isValidContents("STAGE", this.stageInfo.STAGE);
		if (flag)
		{
			this.LockObject.SetActive(false);
			this.ActiveObject.SetActive(true);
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
		MainDataManager.stageInstance.getAllStageInfo(false);
		bool flag = MainDataManager.instance.isValidContents("STAGE", this.stageInfo.STAGE);
		if (!flag)
		{
			ContentsOpenConditionInfo contentsOpenCondition = MainDataManager.instance.getContentsOpenCondition("STAGE", this.stageInfo.STAGE);
			if (contentsOpenCondition.CHECK_TYPE == "STAGE")
			{
				StageInfo stageInfo = MainDataManager.stageInstance.getStageInfo(contentsOpenCondition.LEVEL - 1);
				if (stageInfo != null)
				{
					MainViewController.ToastAlert(Localizer.Translate("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageInfo.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", contentsOpenCondition.LEVEL.ToString()));
			}
		}
		else
		{
			DailyStageMainController component = GameObjectUtil.Find("02_30_Daily/02_StageListPopup/01_Stage").GetComponent<DailyStageMainController>();
			if (!component.is_pass_cooltime)
			{
				MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
			}
			else
			{
				TryCountInfo tryCntInfo = component.getTryCntInfo();
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Popup/Popup_DailyStageInfo", typeof(GameObject))) as GameObject;
				gameObject.transform.parent = GameObject.Find("02_30_Daily").transform;
				gameObject.transform.localPosition = new Vector3(0f, 0f, -10000f);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.name = "Popup_DailyStageInfo";
				DailyStageInfoController dailyStageInfoController = null;
				dailyStageInfoController = gameObject.GetComponent<DailyStageInfoController>();
				dailyStageInfoController.gameObject.SetActive(true);
				dailyStageInfoController.setStageInfo(this.stageInfo);
				dailyStageInfoController.setTryCntInfo(tryCntInfo);
			}
		}
	}
}
