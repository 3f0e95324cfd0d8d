/*
 * Lists GROW-type units from gju() as material cards for ranking up the unit returned by gll(),
 * leaving that unit out. selectMonster toggles a card and asks the battle manager for a preview
 * through C(); cbRankUpExpUnit then shows the resulting star rank, rank exp and gold cost, and
 * sets whether more cards may be added. rankUpUnit submits the selection through D(). On success
 * it reloads through B(cbLoadList), which refreshes the parent and rebuilds the list. The loading
 * flag blocks resubmission until the round trip ends.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using static A.MEB;
using Util;

public partial class RankUpMonsterListController : MonoBehaviour {
    public UIGrid MonsterGrid;
    public GameObject MonsterPrefab;
    public UILabel MonsterCountLabel;
    public UILabel GoldCostLabel;
    public UISprite RankIconSprite;
    public UISlider RankupExpSlider;
    public UILabel RankupExpPercLabel;

	public UILabel GoldLabel;

    List<GameObject> MonsterSlotList;
    Dictionary<long, GameObject> MonsterSlotDic;
    Dictionary<long, GameObject> SelectedSlotDic;

	bool more; // 경험치를 계속 적용 받을 수 있는지

	int cost = 0; // 강화 비용

	void Start() {
		clearUnits();
		drawMonsterList();

        // This event updates only the owned-gold label, not the cost.
        MainDataManager.GetEquipCharManager().B(WBB.B, gameObject, setGoldLabel);  // 골드량에 변경이 있을 시 골드 라벨을 갱신한다.
	}
	
	void OnEnable() {
		// Every enable starts with an empty selection and no limit on adding cards.
		more = true;
		SelectedSlotDic = new Dictionary<long, GameObject>();

		rearrangeList();
		setGoldLabel();
	}

	void reloadList() {
		rearrangeList();
	}

    // 강화비용의 라벨에 영향을 주지는 않음
    void setGoldLabel(){
        GoldLabel.text = string.Format("{0:#,0}",MainDataManager.GetEquipCharManager().gns());
    }

    void rearrangeList() {
		// The first enable comes before Start, so MonsterSlotDic is still null and the list is not
		// rearranged yet.
		if (MonsterSlotDic == null) { return; }
		List<UnitInfo> unitList = MainDataManager.GetBattleManager().gju();
		
		Dictionary<long, GameObject> newMonsterSlotDic = new Dictionary<long, GameObject>();
		List<GameObject> newMonsterSlotList = new List<GameObject>();
		List<UnitInfo> addMonsterList = new List<UnitInfo>();
		
		long rank_unit_seq = MainDataManager.GetBattleManager().gll(); // 진화대상자
		
		foreach (UnitInfo monster in unitList) {
			long idx = monster.UNIT_SEQ;
			
			if (idx == rank_unit_seq) {
				continue;
			}
			
			// Existing cards are reused and removed from the old map. Whatever stays in the old
			// map belongs to units that are no longer listed.
			if (MonsterSlotDic.ContainsKey(idx)) {
				newMonsterSlotDic[idx] = MonsterSlotDic[idx];
				newMonsterSlotList.Add(MonsterSlotDic[idx]);
				MonsterSlotDic.Remove(idx);
			} else {
				addMonsterList.Add(monster);
			}
		}
		
		if (MonsterSlotDic.Count > 0) {
			
			// Cards for units that have disappeared are destroyed.
			foreach (KeyValuePair<long, GameObject> pair in MonsterSlotDic) {
				GameObject monsterSlot = MonsterSlotDic[pair.Key];
				GameObject.Destroy(monsterSlot);
			}
		}
		
		MonsterSlotDic = newMonsterSlotDic;
		MonsterSlotList = newMonsterSlotList;
		
		if (addMonsterList.Count > 0) {
			foreach (UnitInfo monster in addMonsterList) {
				// Only new GROW units get cards. Reused cards passed this check when they were
				// created.
				if (monster.HERO_TYPE == "GROW") {
					makeMonsterCard(monster);
				}
			}
		}
		
		GameExtensions.InvokeDelayed(this, blo, 0.3f);
		
		setMonsterCountLabel();

		// Rearranging resets the displayed cost, because the previewed selection no longer
		// applies.
		cost = 0;
		GoldCostLabel.text = "0";
	}

    void setClipping()
    {
        UIPanel p = MonsterGrid.transform.parent.gameObject.GetComponent<UIPanel>();
        if (p != null)
        {
            float p_width = ScreenUtil.C();
            float card_width = MonsterGrid.cellWidth;

            // Example: a 1280-wide screen and cellWidth 200 give 640 - 100 - 20 = 520. The panel
            // moves left by 520 and clips from there.
            float clip_range = p_width / 2 - card_width / 2 - 20;

            p.clipRange = new Vector4(clip_range, 0, ScreenUtil.C(), 280);
            p.gameObject.transform.localPosition = new Vector3(-clip_range, p.gameObject.transform.localPosition.y, 0);
        }
    }

	void drawMonsterList() {
		List<UnitInfo> unitList = MainDataManager.GetBattleManager().gju();
		GameLog.Print(unitList.Count);
		
		MonsterSlotList = new List<GameObject>();
		MonsterSlotDic = new Dictionary<long, GameObject>();
		
		foreach (UnitInfo unitInfo in unitList) {
			if (unitInfo.HERO_TYPE == "GROW" && unitInfo.UNIT_SEQ != MainDataManager.GetBattleManager().gll()) {
				makeMonsterCard(unitInfo);
            }
		}
		
		GameExtensions.InvokeDelayed(this, blp, 0.3f);
		
		setMonsterCountLabel();
	}

	void setMonsterCountLabel() {
		int selected = SelectedSlotDic.Count;

		if (MonsterCountLabel != null) {
            // With 3 selected out of 12 cards, the label reads "3 / 12".
            MonsterCountLabel.text = selected + " / " + (MonsterSlotList.Count.ToString());
		}
	}

	void clearUnits() {
		GameExtensions.DestroyChildren(MonsterGrid);
	}
	
	void makeMonsterCard(UnitInfo monster) {
		GameObject obj = (GameObject)Instantiate(MonsterPrefab);
		obj.transform.parent = MonsterGrid.transform;
		obj.transform.localPosition = new Vector3(0, 0, -10);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		
		obj.SendMessage("setMonster", monster);
		obj.SetActive(false);
		
		MonsterSlotList.Add(obj);
		MonsterSlotDic[monster.UNIT_SEQ] = obj;
	}

	void selectMonster(long monster_unit_seq) {
		// Deselecting is always allowed. Selecting needs more to be true; otherwise an alert is
		// shown.
		if (SelectedSlotDic.ContainsKey(monster_unit_seq)) {
			// 선택 해제.
			bool removed = SelectedSlotDic.Remove(monster_unit_seq);
			MonsterSlotDic[monster_unit_seq].SendMessage("setSelected", false);

		} else {
			if (more) {
				// 선택.
				SelectedSlotDic[monster_unit_seq] = MonsterSlotDic[monster_unit_seq];
				MonsterSlotDic[monster_unit_seq].SendMessage("setSelected", true);
			} else {
				GameObject.Find("00_Common")
					.GetComponent<MainViewController>()
					.alert(MR.B("더이상 추가를 할 수 없습니다."));
			}
			
		}

		setMonsterCountLabel();
		getRankUpExp();
	}

	void getRankUpExp() {
		// When the selection is empty, the parent goes back to the target's own rank info, the
		// cost returns to 0, and adding is allowed again.
		if (SelectedSlotDic.Count == 0) {
			endRankUpLayer();

			more = true;
			return;
		}
		long unit_seq = MainDataManager.GetBattleManager().gll(); // 진화대상자
		List<long> material_unit_seqs = new List<long>();
		
		foreach (KeyValuePair<long, GameObject> item in SelectedSlotDic) {
			material_unit_seqs.Add(item.Key);
		}
		
		// The preview is asynchronous. cbRankUpExpUnit receives the result.
		MainDataManager.GetBattleManager().C(unit_seq, material_unit_seqs, cbRankUpExpUnit);		
	}
	
	void cbRankUpExpUnit(UnitInfo cbEnchantUnit) {

		long unit_seq = MainDataManager.GetBattleManager().gll(); // 진화대상자
		UnitInfo targetUnit = MainDataManager.GetBattleManager().glv(unit_seq);

		// The returned RANK is added to the target's rank. For example, target 3 plus returned 1
		// gives 4 and the sprite "Icon_Star_04".
		cbEnchantUnit.RANK = targetUnit.RANK + cbEnchantUnit.RANK;

		RankIconSprite.spriteName = "Icon_Star_0" + cbEnchantUnit.RANK;


		// Once the target's rank reaches B(), the exp text and slider are cleared rather than
		// filled.
		if (targetUnit.RANK >= MainDataManager.GetBattleManager().B())
        {
			RankupExpPercLabel.text = string.Empty;
			RankupExpSlider.sliderValue = 0;
		} else {
			RankupExpPercLabel.text = cbEnchantUnit.RANK_EXP_PERC + "%";
			// RANK_EXP_PERC 45 shows "45%" and a slider value of 0.45.
			RankupExpSlider.sliderValue = (float) cbEnchantUnit.RANK_EXP_PERC / 100;
		}
		
		// Adding stops as soon as the preview gains any rank. A returned RANK of 0 keeps adding
		// open.
		if (cbEnchantUnit.RANK > targetUnit.RANK) {
			more = false;
		} else {
			more = true;
		}

		// The cost is kept for the gold check in rankUpUnit.
		this.cost = cbEnchantUnit.UPGRADE_COST;
		GoldCostLabel.text = string.Format("{0:#,0}",cbEnchantUnit.UPGRADE_COST);
	}

	void endRankUpLayer() {
		long unit_seq = MainDataManager.GetBattleManager().gll(); // 진화대상자
		UnitInfo targetUnit = MainDataManager.GetBattleManager().glv(unit_seq);
		
		gameObject.transform.parent.SendMessage("setRankInfo", targetUnit);

		cost = 0;
		GoldCostLabel.text = "0";
	}
	
	bool loading = false;
	void rankUpUnit() {
		// loading stays true from submission until the request fails or cbLoadList finishes.
		if (loading) {
			return;
		}

		loading = true;
		if (SelectedSlotDic.Count == 0) {
			GameObject.Find("00_Common")
				.GetComponent<MainViewController>()
				.alert(MR.B("진화에 사용할 몬스터를 선택하세요."));
			
			loading = false;
			return;
		}

		UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		// Gold is compared with the most recently previewed cost.
		if (userInfo.GOLD < cost) {
			GameObject.Find("00_Common")
				.GetComponent<MainViewController>()
				.alert(MR.B("진화 비용이 부족합니다."));

			loading = false;
			return;
		}
		
		long unit_seq = MainDataManager.GetBattleManager().gll(); // 강화대상자
		List<long> material_unit_seqs = new List<long>();
		
		foreach (KeyValuePair<long, GameObject> item in SelectedSlotDic) {
			material_unit_seqs.Add(item.Key);
		}
		
		MainDataManager.GetBattleManager().D(unit_seq, material_unit_seqs, cbRankUpUnit);
	}
	
	void cbRankUpUnit(VLB ret) {
		if (ret.RESULT) {
			// On success, the data is reloaded before the list is rebuilt. On failure, only the
			// guard is released.
			MainDataManager.GetBattleManager().B(cbLoadList);
		} else {
			loading = false;
		}
	}
	
	void cbLoadList(VLB ret) {
		gameObject.transform.parent.SendMessage("reloadUnit");
		// The parent reloads first. Then the selection is cleared and the list is rebuilt against
		// the new data.
		SelectedSlotDic = new Dictionary<long, GameObject>();
		more = true;
		reloadList();
		loading = false;
	}

	// 목록을 다시 맞춘 뒤: 감춰 둔 카드를 보이고 그리드를 다시 배치한다
	void blo() {
		foreach (GameObject slot in MonsterSlotList) {
			slot.SetActive(true);
		}
		MonsterGrid.Reposition();
	}

	// 처음 그린 뒤: 클리핑을 맞추고 카드를 보이고 그리드를 배치한다
	void blp() {
		setClipping();
		blo();
	}
}
