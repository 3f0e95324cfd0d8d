using System.Collections.Generic;
using UnityEngine;

// 장비 성장 화면 (ItemUpgradeController) 이 보는 나의 유닛과 아이템: A.TBB 가 가진 것 (MainDataManager.getUnitDataManager)
public class UnitDataManager
{
	// 듣는 일: 성장 (item/upgrade) 뒤에 아이템 목록 (item/list) 을 다시 받았다
	public static class EventType
	{
		public const A.TBB.HZ ItemUpgrade = A.TBB.HZ.H;
	}

	private A.TBB units;

	public UnitDataManager(A.TBB units)
	{
		this.units = units;
	}

	public void addEventHandler(A.TBB.HZ type, GameObject owner, A.TBB.IZ callback)
	{
		units.B(type, owner, callback);
	}

	public UserItem getSelectedUserItem()
	{
		return units.gjy();
	}

	public List<UserItem> getUserItemList()
	{
		return units.gjq();
	}

	public UnitInfo getUnitInfo(long unitSeq)
	{
		return units.glv(unitSeq);
	}

	// 재료를 넣으면 바뀔 값 (item/upgrade_exp)
	public void calcUpgradeItem(UserItem target, List<UserItem> sources, A.TBB.NZ callback)
	{
		units.B(target, sources, callback);
	}

	public void requestUpgradeItem(long targetItemSeq, List<UserItem> sources)
	{
		units.C(targetItemSeq, sources);
	}

	// 다시 받은 목록의 그 아이템을 고른 것으로 둔다
	public void updateUserItem(UserItem userItem)
	{
		units.glp(userItem);
	}
}
