/*
 * Shows one card for every hero in the stage manager's ggb() list, keyed by HERO_IDX, and fills in
 * the cards for units the player owns from the battle manager's gkp() list. Cards are created
 * inactive; bln runs 0.3 seconds later. A count label shows owned/total. After Start, two
 * battle-manager events call UpdateList, which pushes fresh unit data into the existing cards.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public partial class NewUnitListController : MonoBehaviour {
	public UIGrid UnitGrid;
	public GameObject UnitPrefab;
    public UILabel HeroCountLabel;
	
	Dictionary<int, UnitCardController> unitCardMap;

	bool is_first = true;

	void Start() {
		drawUnitList();

		MainDataManager.GetBattleManager().B(TBB.HZ.C, gameObject, UpdateList);
		MainDataManager.GetBattleManager().B(TBB.HZ.J, gameObject, UpdateList);
	}

	void OnEnable() {
		// OnEnable refreshes only when is_first is false. This skips the first enable, which comes
		// before Start has built unitCardMap.
		if (!is_first) {
			UpdateList();
		}
	}

	void UpdateList() {
        GameLog.Print("Update!!! UpdateList!!!");
        List<UnitInfo> unitList = MainDataManager.GetBattleManager().gkp();
		foreach (UnitInfo unitInfo in unitList) {
			// Every owned unit's HERO_IDX must already have a card. A missing key makes the
			// dictionary indexer throw.
			UnitCardController unitCardController = unitCardMap[unitInfo.HERO_IDX];
			unitCardController.updateUnit(unitInfo);
		}

		// After the cards update, the grid is laid out again 0.2 seconds later.
		GameExtensions.InvokeDelayed(this, UnitGrid.Reposition, 0.2f);
	}

	void setUnitEquipUpdate(UnitInfo unitInfo) {
		UnitCardController unitCardController = unitCardMap[unitInfo.HERO_IDX];
		unitCardController.setUnitEquipUpdate(unitInfo);
	}
	

	void drawUnitList() {
		clearUnits();

		List<KNB> heroList = MainDataManager.GetStageManager().ggb();
		unitCardMap = new Dictionary<int, UnitCardController>();

		foreach (KNB hero in heroList) {
			makeUnitCard(hero);
		}

		List<UnitInfo> unitList = MainDataManager.GetBattleManager().gkp();
		foreach (UnitInfo unitInfo in unitList) {
			UnitCardController unitCardController = unitCardMap[unitInfo.HERO_IDX];
			unitCardController.setUnit(unitInfo);
		}

        GameExtensions.InvokeDelayed(this, bln, 0.3f);

        setCountLabel();
	}

    void setCountLabel()
    {
        List<UnitInfo> unitList = MainDataManager.GetBattleManager().gkp();
        List<KNB> heroList = MainDataManager.GetStageManager().ggb();
        // With 12 owned units and 40 heroes, the label reads "12/40".
        HeroCountLabel.text = unitList.Count + "/" + heroList.Count;
    }

	void clearUnits() {
		GameExtensions.DestroyChildren(UnitGrid);
	}

	void makeUnitCard(KNB hero) {
		GameObject obj = (GameObject)Instantiate(UnitPrefab);
		obj.transform.parent = UnitGrid.transform;
		obj.transform.localPosition = new Vector3(0, 0, -10);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);

		obj.SendMessage("setHero", hero);
		// Cards start hidden so that they are not drawn before the delayed layout runs.
		obj.SetActive(false);

		unitCardMap[hero.HERO_IDX] = obj.GetComponent<UnitCardController>();
	}
}
