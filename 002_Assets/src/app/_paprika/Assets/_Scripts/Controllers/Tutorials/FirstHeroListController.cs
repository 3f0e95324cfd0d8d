/*
 * Builds the first-hero pick screen from a hero list that arrives in a callback, and lets the
 * player check two heroes. loadFirstHero replaces each received entry with the object ghw returns
 * and passes the list to setHeroInfo. setHeroInfo sorts the list, keeps it in heroList and fills
 * one slot per hero, so slot i always shows heroList[i]. selectHero limits how many slots can be
 * checked, and chooseFirstHero sends the chosen hero indices on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using A;
using Util;

public class FirstHeroListController : MonoBehaviour {
	
	public UIGrid				mcGrid;
	public MemberSlotController[]	mcList;
	public Table[]				jobInfoTables;
	public GameObject			startBtnLayer;
	
	#region private field
	private List<KNB> heroList;
	#endregion
	
	void Start() {
		// loadFirstHero is passed as a callback, so the slots stay empty until it runs.
		MainDataManager.GetToolManager().B(loadFirstHero);
	}
	
	#region 
	private void loadFirstHero(List<KNB> first_hero_list) {
		List<KNB> ret_list = new List<KNB>();
		foreach (KNB tmp in first_hero_list) {
			// RANK is taken from the received entry and overwrites RANK on the object ghw
			// returned.
			KNB kNB = MainDataManager.GetStageManager().ghw(tmp.HERO_IDX);
			kNB.RANK = tmp.RANK;
			ret_list.Add(kNB);
		}
		setHeroInfo(ret_list);
	}
	#endregion
	
	#region initialize function
	private void setHeroInfo(List<KNB> heroList) {
		// Sorts the caller's list in place by the text of JobType, so the order is lexical: "10"
		// would come before "9". Heroes with equal JobType may come out in either order.
		heroList.Sort(delegate (KNB first, KNB second) {
			
			string first_idx = first.JobType.ToString();
			string second_idx = second.JobType.ToString();
			
			return first_idx.CompareTo(second_idx);
		});
		
		this.heroList = heroList;
		
		int index = 0;
		foreach (MemberSlotController team in mcList) {
			// Slots past the hero count are hidden; with 3 heroes and 4 slots, slot index 3 is
			// hidden.
			if (heroList.Count <= index) {
				GameExtensions.SetActiveSafe(team.gameObject, false);
				index++;
				continue;
			}
			
			KNB hero = heroList[index];
			UnitInfo unitInfo = new UnitInfo();
			
			unitInfo.HERO_IDX = hero.HERO_IDX;
			unitInfo.RANK = hero.RANK;
			unitInfo.JOB_IDX = hero.START_JOB_IDX;
			unitInfo.ACTIVE_SKILL_IDX = hero.ActiveSkillIdx;
			unitInfo.LEVEL = 1;
			
			index++;
			
			team.setUnit(unitInfo);
			team.setUnitInfo();
		}
		
		foreach (Table table in jobInfoTables) {
			table.repositionNow = true;
		}
	}
	#endregion
	
	#region local event
	private void showHero1Info() {
		showHeroInfo(1);
	}
	
	private void showHero2Info() {
		showHeroInfo(2);
	}
	
	private void showHero3Info() {
		showHeroInfo(3);
	}
	
	private void showHero4Info() {
		showHeroInfo(4);
	}
	
	private void selectHero(int last_idx) {
		int count = 0;
		foreach (MemberSlotController team in mcList) {
			count += (team.gameObject.GetComponent<UICheckbox>().isChecked) ? 1 : 0;
		}
		
		// If two slots are already checked, checking a third gives count 3, so the slot at
		// last_idx is unchecked. count is not recounted afterwards, so the start button stays
		// shown.
		if (count > 2) {
			mcList[last_idx].gameObject.GetComponent<UICheckbox>().isChecked = false;
		}
		
		startBtnLayer.SetActive((count > 1));
	}
	
	private void selectHero1Info() {
		selectHero(0);
	}
	
	private void selectHero2Info() {
		selectHero(1);
	}
	
	private void selectHero3Info() {
		selectHero(2);
	}
	
	private void selectHero4Info() {
		selectHero(3);
	}
	
	
	private void showHeroInfo(int idx) {
		GameObject tmp = RR.B("99_PopUp/03_Center_PopUp/Popup_HeroInfo");		
		tmp.SetActive(true);
		// idx is 1-based, so showHero1Info shows heroList[0].
		tmp.SendMessage("setHeroInfo", heroList[idx-1]);
	}
	
	private void chooseFirstHero() {
		List<int> chosen = new List<int>();
		for (int i = 0; i < mcList.Length; i++) {
			if (mcList[i].gameObject.GetComponent<UICheckbox>().isChecked) {
				// Collects hero indices in slot order. It needs at least two checked slots, which
				// matches startBtnLayer showing only when count > 1.
				chosen.Add(heroList[i].HERO_IDX);
			}
		}
		MainDataManager.GetToolManager().B(chosen[0], chosen[1], firstTutorialDone);
	}
	
	public void firstTutorialDone(VLB result) {
		if (result.RESULT) {
		}
	}
	
	public void nextTutorial() {
	}
	#endregion
}
