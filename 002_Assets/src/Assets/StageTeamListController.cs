/*
 * Builds the stage team screen. It makes a grid of hero cards from the unit list and marks the
 * deployed units, both in the card grid and in the SelectedList slots. cardDic maps each UNIT_SEQ
 * to its card, so setTeam and setJobType can reach the cards without searching the grid. drawList
 * rebuilds cardDic and then calls setTeam. TEAM_CHANGED notices also call setTeam, which reuses
 * the existing cards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;
using Util;

public class StageTeamListController : MonoBehaviour {
	public UIGrid HeroGrid;

	public GameObject HeroPrefab;

	public InfiniteHeroController[] SelectedList;

	private Dictionary<long,InfiniteCardController> cardDic;

    public UICheckbox AllCheckbox;

	// Use this for initialization
	void Start () {

		// Every TEAM_CHANGED notice refreshes the selection marks through setTeam without
		// rebuilding the cards.
		MainDataManager.instance.addListener(MainDataManager.Notice.TEAM_CHANGED,gameObject,new A.TBB.IZ(setTeam));
	}

	void OnEnable() {
        if (AllCheckbox != null) {
            AllCheckbox.isChecked = true;
        }

        // Selecting the "all" checkbox and drawing 0.1 seconds later resets the screen each time
        // it is shown.
        GameExtensions.InvokeDelayed(this, () =>
        {
            drawList();
        }, 0.1f);
	}

	void OnDisable() {
	}

	void drawList() {
		clearUnits();

		cardDic = new Dictionary<long, InfiniteCardController>();

		List<UnitInfo> UnitList = MainDataManager.GetBattleManager().gkp();

        // Cards are created in this sorted order, and the grid reposition keeps that order.
        UnitList.Sort((first, second) => first.CompareToInTeam(second));
		
		bool isTutorialPlay = false;

        if (GameObject.Find("TutorialManager") != null)
        {
			isTutorialPlay = true;
		}

		int idx = 0;
		foreach(UnitInfo unit in UnitList) {
			GameObject heroObj = (GameObject) Instantiate(HeroPrefab);
			heroObj.transform.parent = HeroGrid.transform;
			heroObj.transform.localPosition = new Vector3(0, 0, -10);
			heroObj.transform.localScale = new Vector3(1, 1, 1);
			
			heroObj.GetComponent<InfiniteCardController>().setStageUnit(unit);

			if (isTutorialPlay) {
				// In tutorials the card name encodes the team and hero. ATTACK_TEAM 0 with
				// HERO_IDX 12 gives "TEAM_UNIT_1_12".
				heroObj.name = string.Format("TEAM_UNIT_{0}_{1}", 1 - unit.ATTACK_TEAM, unit.HERO_IDX);
			}

			idx++;
			// Cards are keyed by UNIT_SEQ. A repeated sequence number overwrites the earlier
			// entry.
			cardDic[unit.UNIT_SEQ] = heroObj.GetComponent<InfiniteCardController>();
		}
		
		HeroGrid.Reposition();
		Util.GameExtensions.ResetDraggablePanel(HeroGrid);
		
		setTeam();
	}
	
	/// <summary>
	/// Clears every slot and card mark, then re-marks the deployed units. POSITION is 1-based and
	/// must fall within SelectedList. A unit with no card still fills its slot.
	/// </summary>
	private void setTeam() {
		initSelectedList();
		List<UnitInfo> dp_units = MainDataManager.GetBattleManager().gmd();

        foreach (KeyValuePair<long, InfiniteCardController> kvp in cardDic) 
		{
			kvp.Value.setSelected(false);
		}
		
		foreach (UnitInfo unit in dp_units) 
		{
			SelectedList[unit.POSITION-1].setUnit(unit);

			if (cardDic.ContainsKey(unit.UNIT_SEQ)) 
			{
				cardDic[unit.UNIT_SEQ].setSelected(true);
			}
		}
	}

	private void clearUnits() {
		GameExtensions.DestroyChildren(HeroGrid);
	}


	/// <summary>
	/// Scans the first four slots to find whether the unit is already placed, where the first empty
	/// slot is, and how many slots are filled. With slots [5,0,7,0] and unit 9, the result is idx
	/// 1, cnt 2 and not found, so the unit is requested at position 2. If the unit is absent and no
	/// slot is empty, nothing happens.
	/// </summary>
	private void selectUnit(long unit_seq) {
		bool find = false;
		int idx = -1;

		int cnt = 0;

		for (int i=0; i<4; i++) 
		{
			if (SelectedList[i].getUnitSeq() == unit_seq) 
			{
				find = true;
			}
			
			if (idx == -1) 
			{
				if (SelectedList[i].getUnitSeq() == 0) 
				{
					idx = i;
				}
			}

			if (SelectedList[i].getUnitSeq() > 0) 
			{
				cnt ++;
			}
		}

		// A unit that is the team's only member is not removed; a toast is shown instead.
		if (find && cnt == 1) {
			MainViewController.ToastAlert(Localizer.Translate("적어도 한 명 이상의 영웅이 팀에 배치되어야 합니다."));
		}
		else if (find) 
		{
			MainDataManager.GetBattleManager().E(unit_seq, (ret) =>
			{
			});
		}
		else if (idx > -1)
		{
			UnitInfo oldUnit = MainDataManager.GetBattleManager().glv(unit_seq);
			UnitInfo unit = new UnitInfo();
			unit.POSITION = idx + 1;
			
			MainDataManager.GetBattleManager().O(oldUnit, unit);
		}
	}

	public void initSelectedList() 
	{
		for (int i=0; i<SelectedList.Length; i++) 
		{
			SelectedList[i].setUnit(null);
		}
	}

	/// <summary>
	/// Returns the filled slots' sequence numbers in slot order, skipping empty slots (seq 0).
	/// </summary>
	public List<long> getInfiniteUnitList() 
	{
		List<long> result = new List<long>();

		for (int i=0; i < SelectedList.Length ; i++) 
		{
			if (SelectedList[i].getUnitSeq() > 0) 
			{
				result.Add(SelectedList[i].getUnitSeq());
			}
		}

		return result;
	}

    /// <summary>
    /// Filter 0 is the "all" filter. The five wrappers pass fixed job types 1 to 5.
    /// </summary>
    void setJobTypeAll() {
        setJobType(0);
    }
    void setJobType1() {
        setJobType(1);
    }
    void setJobType2() {
        setJobType(2);
    }
    void setJobType3() {
        setJobType(3);
    }
    void setJobType4() {
        setJobType(4);
    }
    void setJobType5() {
        setJobType(5);
    }
    /// <summary>
    /// Does nothing before the first drawList. Afterwards it passes the filter to every card, then
    /// lays out the grid again and resets the draggable panel on the grid's parent.
    /// </summary>
    void setJobType(int job_type) {
        if (cardDic != null)
        {
            foreach (KeyValuePair<long, InfiniteCardController> kvp in cardDic)
            {
                kvp.Value.setDpJobtype(job_type);
            }

            HeroGrid.Reposition();
            HeroGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
        }
    }
}
