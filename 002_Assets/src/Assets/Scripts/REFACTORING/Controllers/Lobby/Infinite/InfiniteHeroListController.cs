/*
 * Builds a grid of cards for the units returned by getInfiniteActUnits, sorted by INFINITE_NAME,
 * and manages four selection slots for them. The grid is rebuilt on every enable. It is also
 * rebuilt on each INFINITE_UNITS_COMPLETE event, but only while the object is active in the
 * hierarchy. cardDic maps each unit's UNIT_SEQ to its card, so selectUnit and the job-type filters
 * can reach a card directly. getInfiniteUnitList returns the sequence numbers held in the filled
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;
using Datas;

public class InfiniteHeroListController : MonoBehaviour {
	public UIGrid HeroGrid;
	public GameObject HeroPrefab;
    public InfiniteHeroController[] SelectedList;
    public UICheckbox AllCheckbox;

    private UIDraggablePanel dragPanel;
    /// <summary>
    /// Keyed by UNIT_SEQ. drawList overwrites the entries for the units it draws, but nothing in
    /// this class removes entries.
    /// </summary>
    private Dictionary<long, InfiniteCardController> cardDic = new Dictionary<long, InfiniteCardController>();

	void Start () {
        MainDataManager.instance.AddEvent(MainData.INFINITE_UNITS_COMPLETE, gameObject, onInfiniteUnitsComplete);
        // The draggable panel must sit on the grid's direct parent. Unity runs OnEnable before
        // Start, so the first drawList sees a null dragPanel and skips the scroll reset.
        dragPanel = HeroGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
    }

    void OnEnable() {
        if (AllCheckbox != null) {
            AllCheckbox.isChecked = true;
        }
        drawList();
    }

    void onInfiniteUnitsComplete() {
        // A hidden list is not redrawn here; OnEnable redraws it when it is shown again.
        if (gameObject.activeInHierarchy) {
            drawList();
        }
    }

    void drawList() {
        clearUnits();
        List<UnitInfo> list = MainDataManager.instance.getInfiniteActUnits();
        list.Sort(delegate (UnitInfo first, UnitInfo second) {
            string a = first.INFINITE_NAME;
            string b = second.INFINITE_NAME;
            return a.CompareTo(b);  // 오름차순
        });

		int x = 0;
		foreach(UnitInfo unit in list) {
			GameObject obj = (GameObject)GameObject.Instantiate(HeroPrefab);
			obj.transform.parent = HeroGrid.transform;
			// Places each card by its index: the column is x % maxPerLine and the row is x /
			// maxPerLine, going downward. For example, with maxPerLine 4, cellWidth 100,
			// cellHeight 120 and x = 5, the card lands at (100, -120, -10).
			obj.transform.localPosition = new Vector3((x % HeroGrid.maxPerLine) * HeroGrid.cellWidth, (x / HeroGrid.maxPerLine) * HeroGrid.cellHeight * -1, -10);
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.SendMessage("setUnit", unit);
			x++;
            cardDic[unit.UNIT_SEQ] = obj.GetComponent<InfiniteCardController>();
        }
        if (dragPanel != null) {
            dragPanel.ResetPosition();
        }
        // Reposition runs after the scroll reset, so the final layout comes from the grid itself.
        HeroGrid.Reposition();
		HeroGrid.COMPLETE();
	}

	void clearUnits() {
		HeroGrid.ALLCLEAR();
	}

    /// <summary>
    /// Checks exactly four slots. If the unit already sits in a slot, that slot is cleared and the
    /// card is deselected. Otherwise the first slot whose getUnitSeq is 0 receives the unit and the
    /// card is marked selected. With no empty slot, the click does nothing. Example: slots [12, 0,
    /// 7, 0]; selecting 7 clears the third slot, and selecting 30 fills the second.
    /// </summary>
    void selectUnit(long unit_seq) {
        bool selected = true;
        InfiniteHeroController emptySlot = null;
        for (int i=0; i<4; i++) {
            if (SelectedList[i].getUnitSeq() == unit_seq) {
                selected = false;
                SelectedList[i].setUnit(null);
            }

            if (emptySlot == null) {
                if (SelectedList[i].getUnitSeq() == 0) {
                    emptySlot = SelectedList[i];
                }
            }
        }

        if (selected) {
            if (emptySlot != null) {
                cardDic[unit_seq].setSelected(selected);
                emptySlot.setUnit(MainDataManager.instance.getMyUnit(unit_seq));
            }
        } else {
            cardDic[unit_seq].setSelected(selected);
        }
    }

    public void initSelectedList() {
        for (int i = 0; i < SelectedList.Length; i++) {
            SelectedList[i].setUnit(null);
        }
    }

    public List<long> getInfiniteUnitList() {
        List<long> list = new List<long>();
        for (int i = 0; i < SelectedList.Length; i++) {
            // Slots holding 0 or less are skipped, so the list has only the filled slots, in slot
            // order.
            if (SelectedList[i].getUnitSeq() > 0) {
                list.Add(SelectedList[i].getUnitSeq());
            }
        }
        return list;
    }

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
    /// The setJobType wrappers pass 0 (All) or 1 to 5. Every card receives the value through
    /// setDpJobtype. The grid is then repositioned and the scroll reset.
    /// </summary>
    void setJobType(int job_type) {
        if (cardDic != null) {
            foreach (KeyValuePair<long, InfiniteCardController> KVP in cardDic) {
                KVP.Value.setDpJobtype(job_type);
            }

            HeroGrid.Reposition();
            HeroGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
        }
    }
}
