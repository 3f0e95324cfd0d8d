/*
 * Shows the boss of the theme that follows a given theme. It picks the theme whose PRE_THEME
 * matches, puts its TITLE into the label, then asks the quest manager for the unit waves of that
 * theme's first stage. The popup is shown only inside that callback, after the boss icon is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class NewBossController : MonoBehaviour
{
	public UILabel descLabel;

	public GameObject unitLayer;

	public void setBossInfo(int theme)
	{
		List<ThemeInfo> themeInfoList = MainDataManager.GetQuestManager().G();
		ThemeInfo themeInfo = null;
		// The loop never breaks, so if several themes share a PRE_THEME the last match wins. The
		// same rule applies to the BOSS_YN units below.
		foreach (ThemeInfo item in themeInfoList)
		{
			if (item.PRE_THEME == theme)
			{
				themeInfo = item;
			}
		}
		if (themeInfo != null)
		{
			descLabel.text = Localizer.Translate("_MONSTER_NAME_ 발견!").Replace("_MONSTER_NAME_", themeInfo.TITLE);
			// list[0] needs the theme to have at least one stage.
			List<StageInfo> list = MainDataManager.GetQuestManager().giv(themeInfo.THEME);
			MainDataManager.GetQuestManager().B(list[0].STAGE, delegate(List<List<UnitInfo>> unitWaveList)
			{
				UnitInfo unitInfo = null;
				foreach (List<UnitInfo> item2 in unitWaveList)
				{
					foreach (UnitInfo item3 in item2)
					{
						if (item3.BOSS_YN.Equals("Y"))
						{
							unitInfo = item3;
						}
					}
				}
				UnitIconController unitIconController = UnitIconController.Create(unitInfo, unitLayer);
				base.gameObject.SetActive(true);
			});
		}
	}

	public void BTN_closePopup()
	{
		base.gameObject.SetActive(false);
	}
}
