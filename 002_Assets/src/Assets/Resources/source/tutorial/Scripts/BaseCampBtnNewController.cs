/*
 * Shows or hides the base camp button's new icon. checkNew runs on every enable and is registered
 * in Start for three BaseCampManager events. Each run recomputes isNew from the camp list and the
 * account level.
 */
using System.Collections.Generic;
using A;
using UnityEngine;

public class BaseCampBtnNewController : MonoBehaviour
{
	public GameObject NewIconLayer;

	private void Start()
	{
		MainDataManager.GetUnionSkillManager().AddListener(BaseCampManager.BaseCampEvent.MyBaseCampChanged, this.gameObject, new BaseCampManager.BaseCampEventHandler(this.checkNew));
		MainDataManager.GetUnionSkillManager().AddListener(BaseCampManager.BaseCampEvent.ListChanged, this.gameObject, new BaseCampManager.BaseCampEventHandler(this.checkNew));
		MainDataManager.GetUnionSkillManager().AddListener(BaseCampManager.BaseCampEvent.BaseCampUpdated, this.gameObject, new BaseCampManager.BaseCampEventHandler(this.checkNew));
	}

	private void OnEnable()
	{
		this.checkNew();
	}

	private void checkNew()
	{
		bool flag = this.isNew();
		if (flag)
		{
			this.NewIconLayer.SetActive(true);
		}
		else
		{
			this.NewIconLayer.SetActive(false);
		}
	}

	private bool isNew()
	{
		List<UserBaseCamp> myDefenderDataList = MainDataManager.GetUnionSkillManager().GetBaseCampList();
		// With no camp list yet, the icon is shown.
		bool flag = myDefenderDataList == null;
		if (flag)
		{
			return true;
		}
		UserAccount gameInfo = MainDataManager.GetEquipCharManager().gmn();
		foreach (UserBaseCamp current in myDefenderDataList)
		{
			// A camp counts when its LEVEL is below ACCOUNT_LV and gon for its BASE_CAMP_IDX
			// returns a record with IS_CLEAR set. For example, account level 20 and a level 15
			// camp with a clear record show the icon.
			bool flag2 = current.LEVEL < gameInfo.ACCOUNT_LV;
			if (flag2)
			{
				StageClearInfo defenderSystem = MainDataManager.GetEquipCharManager().gon(current.BASE_CAMP_IDX);
				bool flag3 = defenderSystem != null && defenderSystem.IS_CLEAR;
				if (flag3)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool isNewReclaim()
	{
		UserBaseCamp mainDefenderData = MainDataManager.GetUnionSkillManager().GetMyBaseCamp();
		bool isNullData = mainDefenderData.IsNullData;
		bool result;
		// Here a missing camp list, or IsNullData on the own camp, gives false; otherwise the
		// result is true if any camp has IS_NEW.
		if (isNullData)
		{
			result = false;
		}
		else
		{
			List<UserBaseCamp> myDefenderDataList = MainDataManager.GetUnionSkillManager().GetBaseCampList();
			bool flag = myDefenderDataList == null;
			if (flag)
			{
				result = false;
			}
			else
			{
				foreach (UserBaseCamp current in myDefenderDataList)
				{
					bool isNew = current.IS_NEW;
					if (isNew)
					{
						result = true;
						return result;
					}
				}
				result = false;
			}
		}
		return result;
	}
}
