using System.Collections.Generic;
using A;
using UnityEngine;
using vo;

public class BaseCampBtnNewController : MonoBehaviour
{
	public GameObject NewIconLayer;

	private void Start()
	{
		MainDataManager.instance.AddNetworkLockAction(MainDataManager.LOCK_TYPE.BASECAMP, this.gameObject, new MainDataManager.LOCK_ACTION(this.checkNew));
		MainDataManager.instance.baseCampDataManager.AddLockAction(BaseCampDataManager.LOCK_TYPE.ALL, this.gameObject, new BaseCampDataManager.LOCK_ACTION(this.checkNew));
		MainDataManager.instance.baseCampDataManager.AddLockAction(BaseCampDataManager.LOCK_TYPE.REALTIME, this.gameObject, new BaseCampDataManager.LOCK_ACTION(this.checkNew));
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
		List<MyDefenderData> myDefenderDataList = MainDataManager.instance.baseCampDataManager.getMyDefenderDataList();
		bool flag = myDefenderDataList == null;
		if (flag)
		{
			return true;
		}
		GameInfo gameInfo = MainDataManager.instance.getGameInfo();
		foreach (MyDefenderData current in myDefenderDataList)
		{
			bool flag2 = current.LEVEL < gameInfo.ACCOUNT_LV;
			if (flag2)
			{
				DefenderSystem defenderSystem = MainDataManager.instance.getDefenderSystem(current.BASE_CAMP_IDX);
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
		MyDefenderData mainDefenderData = MainDataManager.instance.baseCampDataManager.getMainDefenderData();
		bool isNullData = mainDefenderData.IsNullData;
		bool result;
		if (isNullData)
		{
			result = false;
		}
		else
		{
			List<MyDefenderData> myDefenderDataList = MainDataManager.instance.baseCampDataManager.getMyDefenderDataList();
			bool flag = myDefenderDataList == null;
			if (flag)
			{
				result = false;
			}
			else
			{
				foreach (MyDefenderData current in myDefenderDataList)
				{
					bool isNew = current.IsNew;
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
