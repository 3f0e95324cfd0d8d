/*
 * Drives a build-up screen where the player picks other units as material for the unit whose seq
 * gll() returns. OnEnable builds one card per eligible unit in MonsterGrid, and setCardList then
 * reconciles those cards with the current unit list. It keeps MonsterSlotDic (every card by
 * UNIT_SEQ) and SelectedSlotDic (chosen material) in step. Each toggle in selectSrc runs LocalCalc
 * for a local preview, which cbEnchantedUnit shows in the labels and slider; it also sets the more
 * and cost fields. enchantUnit checks gold and rarity, _enchantUnit hands the list to C, and on
 * success cbLoadList refreshes the list or, at the cap, resets the layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using Util;
using ResponseData = A.VLB;

public class BuildUpMonsterListController : MonoBehaviour {

	public	UIGrid			MonsterGrid;
	public	GameObject		MonsterPrefab;
	public	UILabel			MonsterCountLabel;
	public	UILabel			GoldCostLabel;
	public	UILabel			BuildupPtLabel;
	public	UILabel			GoldLabel;

	public	GameObject		LevelUpEffectPrefab;

	public	GameObject		EffectPrefab;
	public	GameObject		EffectParent;

	public	UILabel			SelectUnitBuildUpLabel;
	public	UISlider		SelectUnitBuildUpSlider;
	public	UILabel			SelectUnitBuildExpPercLabel;
	public	UILabel			TipLabel;

	public	UILabel			StrengthLabel;
	public	UILabel			StaminaLabel;
	public	UILabel			IntelLabel;
	public	UILabel			AgilityLabel;
	
	public	UILabel			NewStrengthLabel;
	public	UILabel			NewStaminaLabel;
	public	UILabel			NewIntelLabel;
	public	UILabel			NewAgilityLabel;

	public	UIPopupList		SelectPopupList;

	List<GameObject>		MonsterSlotList;
	/// <summary>
	/// Card per eligible unit, keyed by UNIT_SEQ; null until drawMonsterList runs, which is why
	/// OnHeroTypeChange checks it.
	/// </summary>
	Dictionary<long, GameObject>	MonsterSlotDic;
	/// <summary>
	/// The subset of MonsterSlotDic chosen as material; setCardList replaces it with an empty map.
	/// </summary>
	Dictionary<long, GameObject>	SelectedSlotDic;

	/// <summary>
	/// Running slot index for makeMonsterCard; only drawMonsterList resets it, so cards added later
	/// by setCardList continue after the last slot.
	/// </summary>
	int						d_idx;
	/// <summary>
	/// The last state shown in the preview; cbEnchantedUnit compares against it to decide whether
	/// to play EffectPrefab.
	/// </summary>
	UnitInfo				before_unit;
	/// <summary>
	/// False once the preview reaches BUILDUP_PT_MAX; selectSrc then refuses new material.
	/// </summary>
	bool					more;
	/// <summary>
	/// Gold needed for the current preview, checked against the player's GOLD in enchantUnit.
	/// </summary>
	int						cost;
	/// <summary>
	/// True from _enchantUnit until the reply is handled, so enchantUnit ignores repeat presses
	/// meanwhile.
	/// </summary>
	bool					loading;
	/// <summary>
	/// The stored BUILDUP_PT before the request, so cbLoadList can tell whether a point was gained.
	/// </summary>
	int						before_buildup_pt;

	// Use this for initialization
	void Start () {
		string str = TipLabel.text;
		// Replaces the _B_R_ placeholder in the translated tip with buildupGrowthRate; it runs
		// once, so the label keeps the substituted text afterwards.
		TipLabel.text = Localizer.Translate(str).Replace("_B_R_", MainDataManager.GetStageManager().cjf.buildupGrowthRate.ToString());

		// Keeps the gold display current whenever the player's GOLD field changes.
		MainDataManager.instance.addEventListener(MainDataManager.PLAYER_INFO_FIELD.GOLD, gameObject, setGoldLabel);
	}
	
	void OnEnable () {
		// Every activation starts fresh: filter reset, adding unlocked, and both slot collections
		// dropped so drawMonsterList rebuilds them from scratch.
		SelectPopupList.selection = Localizer.Translate("전체");
		more = true;
		loading = false;
		MonsterSlotDic = null;
		MonsterSlotList = null;

		drawMonsterList();
		// initList must come after drawMonsterList, because setCardList calls ContainsKey on
		// MonsterSlotDic and would throw on null.
		initList();

		checkGuide();
	}

	void OnDisable() {

	}

	/// <summary>
	/// Resets the preview to the stored unit, zeroes the shown cost, reconciles the cards and
	/// clears the selection, then updates the count; cbLoadList reuses it after an enchant that
	/// leaves the unit below its cap.
	/// </summary>
	void initList() {
		setSelectUnitInfo();
		setGoldLabel();
		GoldCostLabel.text = "0";

		setCardList();
		setMonsterCountLabel();
	}


	void setGoldLabel() {
		// {0:#,0} groups thousands, e.g. 1234567 shows as 1,234,567.
		GoldLabel.text = string.Format("{0:#,0}", MainDataManager.instance.getUserInfo().GOLD);
	}

	void drawMonsterList() {
		clearUnits();

		List<UnitInfo> SortedList = MainDataManager.instance.getUnitInfoList();

		// 가이드
		if(GameObject.Find("TutorialManager") != null) {
			// Only while a TutorialManager exists, a saved order string reorders the list for the
			// guide.
			string gridOrder = PlayerPrefsUtil.GetString("GuideGridOrder_BUILDUP");
			if(!string.IsNullOrEmpty(gridOrder)) {
				SortedList = getSortedListForGuide(gridOrder, MainDataManager.instance.getUnitInfoList());
			}
		}

		long p_seq = MainDataManager.GetBattleManager().gll();
		MonsterSlotDic = new Dictionary<long, GameObject>();
		d_idx = 0;
		foreach(UnitInfo monster in SortedList) {
			// Skips the target unit itself and any unit whose ATTACK_TEAM is not 0.
			if(monster.UNIT_SEQ != p_seq && monster.ATTACK_TEAM == 0) {
				makeMonsterCard(monster);
			}
		}
		MonsterSlotList = new List<GameObject>(MonsterSlotDic.Values);
	}

	/// <summary>
	/// Options are split on '|', e.g. "RANK_FOR_3|RARE_FOR_1" gives r = 3 and h = 1, and -1 means
	/// no filter on that field. Units matching both filters come first in ascending RANK, then the
	/// rest in the same order, with GRID_IDX renumbered 0, 1, 2 across the result. int.Parse throws
	/// on a non-numeric suffix.
	/// </summary>
	List<UnitInfo> getSortedListForGuide(string grid_order, List<UnitInfo> srcList) {
		int r = -1;
		int h = -1;
		foreach(string option in grid_order.Split(new char[] { '|' })) {
			if(option.StartsWith("RANK_FOR_")) {
				string setting = option.Replace("RANK_FOR_", string.Empty);
				r = int.Parse(setting);
			} else if(option.StartsWith("RARE_FOR_")) {
				string setting = option.Replace("RARE_FOR_", string.Empty);
				h = int.Parse(setting);
			}
		}

		// Sorts srcList in place, so the list object the caller passed is reordered too.
		srcList.Sort((u1, u2) => u1.RANK.CompareTo(u2.RANK));

		List<UnitInfo> rankSortedList = new List<UnitInfo>();
		int gIdx = 0;

		foreach(UnitInfo unit in srcList) {
			// 등급을 고려
			if(r != -1 && unit.RANK != r) {
				continue;
			}
			
			// 레어도를 고려
			if(h != -1 && unit.HERO.RARE != h) {
				continue;
			}

			unit.GRID_IDX = gIdx;
			gIdx++;
			rankSortedList.Add(unit);
		}

		// Second pass appends the units the filters skipped; Contains scans the list linearly each
		// time.
		foreach(UnitInfo unit in srcList) {
			if(!rankSortedList.Contains(unit)) {
				unit.GRID_IDX = gIdx;
				gIdx++;
				rankSortedList.Add(unit);
			}
		}

		return rankSortedList;
	}

	/// <summary>
	/// Cards for units still eligible move to newMonsterSlotDic; those left in MonsterSlotDic
	/// belong to units no longer listed or no longer eligible and are destroyed; new units get
	/// fresh cards. Every card is then shown, rebound if STATUS_AT changed, and unchecked to match
	/// the empty selection.
	/// </summary>
	void setCardList(){
		SelectedSlotDic = new Dictionary<long, GameObject>();

		long p_seq = MainDataManager.GetBattleManager().gll();
		List<UnitInfo> unit_list = MainDataManager.instance.getUnitInfoList();
		List<UnitInfo> new_unit = new List<UnitInfo>();
		Dictionary<long, GameObject> newMonsterSlotDic = new Dictionary<long, GameObject>();
		foreach(UnitInfo unt in unit_list){
			if (unt.ATTACK_TEAM == 1 || unt.UNIT_SEQ == p_seq){
				continue;
			}
			if (MonsterSlotDic.ContainsKey(unt.UNIT_SEQ)){
				newMonsterSlotDic[unt.UNIT_SEQ] = MonsterSlotDic[unt.UNIT_SEQ];
				bool removed = MonsterSlotDic.Remove(unt.UNIT_SEQ);
			}
			else{
				new_unit.Add(unt);
			}
		}

		//남아있는 애들은 어차피 없어졌으니까 삭제
		foreach(var pair in MonsterSlotDic) {
			// Deactivating hides the card at once, since Destroy only takes effect at the end of
			// the frame.
			pair.Value.SetActive(false);
			Destroy(pair.Value);
		}
		// A fresh map so makeMonsterCard collects only the new cards, which are merged in next.
		MonsterSlotDic = new Dictionary<long, GameObject>();



		//처음그리기
		foreach(UnitInfo unt in new_unit){
			makeMonsterCard(unt);
		}

		//새카드 추가
		foreach(var pair in MonsterSlotDic) {
			newMonsterSlotDic[pair.Key] = pair.Value;
		}
		MonsterSlotList = new List<GameObject>(newMonsterSlotDic.Values);
		MonsterSlotDic = newMonsterSlotDic;

		foreach(var pair in MonsterSlotDic) {
			UnitInfo unit = MainDataManager.instance.getUnitInfo(pair.Key);
			pair.Value.SetActive(true);

			// Rebinds a card only when its STATUS_AT differs from the stored unit's.
			if(pair.Value.GetComponent<UnitCardController>().getUnit().STATUS_AT != unit.STATUS_AT ) {
				pair.Value.GetComponent<UnitCardController>().setUnit(unit);
				pair.Value.GetComponent<UnitCardController>().setName(1);
			}
			
			pair.Value.GetComponent<UnitCardController>().selectCheck(false);

		}

		// Reposition lays the active cards out again; ResetPosition moves the scroll panel back to
		// its start.
		MonsterGrid.Reposition();
		if(MonsterGrid.transform.parent.GetComponent<UIDraggablePanel>() != null) {
			MonsterGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}
	}

	void setMonsterCountLabel() {
		int curCount = SelectedSlotDic.Count;
		// Selected over all cards, e.g. "2 / 15"; cards hidden by the rarity filter still count.
		MonsterCountLabel.text = curCount + " / " + MonsterSlotList.Count;
	}

	void clearUnits() {
		GameExtensions.DestroyChildren(MonsterGrid);
	}

	void makeMonsterCard(UnitInfo monster) {
		GameObject slot = (GameObject)Instantiate(MonsterPrefab);
		slot.transform.parent = MonsterGrid.transform;
		// Stacks cards downward, e.g. d_idx 2 with cellHeight 100 gives y = -200.
		slot.transform.localPosition = new Vector3(0, d_idx * MonsterGrid.cellHeight * -1, -10);
		slot.transform.localScale = new Vector3(1f, 1f, 1f);
		slot.SendMessage("setUnit", monster);
		slot.SendMessage("setName", 1);
		MonsterSlotDic[monster.UNIT_SEQ] = slot;
		d_idx++;
	}

	/// <summary>
	/// Toggles a card as material; removing always works, adding is refused with a toast while more
	/// is false. Either way the count label and preview are refreshed.
	/// </summary>
	void selectSrc(long monster_unit_seq) {
		if(SelectedSlotDic.ContainsKey(monster_unit_seq)) {
			bool removed = SelectedSlotDic.Remove(monster_unit_seq);
			MonsterSlotDic[monster_unit_seq].SendMessage("selectCheck", false);
		} else {
			if(more) {
				SelectedSlotDic[monster_unit_seq] = MonsterSlotDic[monster_unit_seq];
				MonsterSlotDic[monster_unit_seq].SendMessage("selectCheck", true);
			} else {
				MainViewController.ToastAlert(Localizer.Translate("더 이상 추가할 수 없습니다."));
			}
		}

		setMonsterCountLabel();

		getEnchantExp();
	}

	/// <summary>
	/// With nothing selected it restores the stored unit's display, clears the cost and unlocks
	/// adding; otherwise it collects the selected seqs and runs LocalCalc, which reports through
	/// cbEnchantedUnit.
	/// </summary>
	void getEnchantExp() {

		long selected_seq = MainDataManager.GetBattleManager().gll();
		UnitInfo selected_unit = MainDataManager.instance.getUnitInfo(selected_seq);

		// A unit already at its cap with no material left keeps more false and shows the refusal
		// instead of resetting the display.
		if(!more && SelectedSlotDic.Count == 0 && selected_unit.BUILDUP_PT >= selected_unit.BUILDUP_PT_MAX) {
			MainViewController.ToastAlert(Localizer.Translate("더 이상 추가할 수 없습니다."));
			return;
		}

		if(SelectedSlotDic.Count == 0) {
			more = true;
			endBuildUpLayer();
			setSelectUnitInfo();
			return;
		}


		long selected_unit_seq = MainDataManager.GetBattleManager().gll();
		List<long> src_unit_list = new List<long>();
		foreach(var pair in SelectedSlotDic) {
			src_unit_list.Add(pair.Key);
		}

		LocalCalc(selected_unit_seq, src_unit_list, cbEnchantedUnit);
	}

	/// <summary>
	/// Sums cost and exp over SelectedSlotDic, adds the exp to enchantedUnit, then turns exp into
	/// points at the target's own per-rank rate. Example: rate 100, starting exp 30, material worth
	/// 250 gives 280, so two points and 80 exp left.
	/// </summary>
	private void LocalCalc(long selected_unit_seq, List<long> src_unit_list, System.Action<UnitInfo> cb) {

		UnitInfo selected_unit = MainDataManager.instance.getUnitInfo(selected_unit_seq);
		UnitInfo enchantedUnit = new UnitInfo();
		MainDataManager.GetBattleManager().C(enchantedUnit, selected_unit);

		int buildUpCost = 0;
		int exp = 0;

		foreach(var pair in SelectedSlotDic) {
			long unit_seq = pair.Key;
			UnitInfo unit = MainDataManager.instance.getUnitInfo(unit_seq);

			// Cost is RANK times heroBuildUpCostByRank per material, e.g. ranks 2 and 3 at 100
			// give 500.
			buildUpCost += (unit.RANK * MainDataManager.GetStageManager().cjf.heroBuildUpCostByRank);
			exp += MainDataManager.instance.BuildupPtPerSingleRank(unit.RANK);
		}

		//강화젬 경험치 계산
		int currRankExp =MainDataManager.instance.BuildupPtPerSingleRank(selected_unit.RANK);

		enchantedUnit.BUILDUP_EXP += exp;
		
		bool repeat = true;
		while(repeat) {
			// Once points reach 5 the leftover exp is dropped and the loop ends.
			if(enchantedUnit.BUILDUP_PT == 5) {
				enchantedUnit.BUILDUP_EXP = 0;
				repeat = false;
			} else if(enchantedUnit.BUILDUP_EXP >= currRankExp) {
				enchantedUnit.BUILDUP_PT += 1;
				enchantedUnit.BUILDUP_EXP -= currRankExp;
			} else {
				repeat = false;
			}
		}

		enchantedUnit.UPGRADE_COST = buildUpCost;
		// Hands back only the gain; cbEnchantedUnit adds the stored points again, e.g. stored 1,
		// preview 3, passes 2, shown +3.
		enchantedUnit.BUILDUP_PT -= selected_unit.BUILDUP_PT;   //	베이스 유닛의 성장포인트를 빼준다.

		cb(enchantedUnit);

	}

	/// <summary>
	/// Shows the stored unit with no preview: current and new stat labels get the same values, and
	/// before_unit becomes the stored unit.
	/// </summary>
	private void setSelectUnitInfo() {
		long selected_seq = MainDataManager.GetBattleManager().gll();
		UnitInfo info = MainDataManager.instance.getUnitInfo(selected_seq);
		before_unit = info;

		SelectUnitBuildUpLabel.text = "+" + info.BUILDUP_PT;
		SelectUnitBuildExpPercLabel.text = info.BUILDUP_EXP_PERC + "%";
		// BUILDUP_EXP_PERC is treated as a percentage, e.g. 45 gives a slider value of 0.45.
		SelectUnitBuildUpSlider.sliderValue = info.BUILDUP_EXP_PERC / 100.0f;

		SliderFade sf = SelectUnitBuildUpSlider.GetComponent<SliderFade>();
		sf.oneIsZero = true;

		if(sf != null) {
			sf.C(info.BUILDUP_EXP_PERC / 100.0f);
		}

		StrengthLabel.text = info.STRENGTH.ToString();
		StaminaLabel.text = info.STAMINA.ToString();
		IntelLabel.text = info.INTELLIGENCE.ToString();
		AgilityLabel.text = info.AGILITY.ToString();

		NewStrengthLabel.text = info.STRENGTH.ToString();
		NewStaminaLabel.text = info.STAMINA.ToString();
		NewIntelLabel.text = info.INTELLIGENCE.ToString();
		NewAgilityLabel.text = info.AGILITY.ToString();
	}

	/// <summary>
	/// Shows the preview: new stat labels, the point label and the slider. EffectPrefab plays only
	/// if the preview passed before_unit in points, or in exp at equal points. It then updates
	/// before_unit, more and cost.
	/// </summary>
	private void cbEnchantedUnit(UnitInfo enchanted_unit) {

		long selected_seq = MainDataManager.GetBattleManager().gll();
		UnitInfo info = MainDataManager.instance.getUnitInfo(selected_seq);

		enchanted_unit.BUILDUP_PT = info.BUILDUP_PT + enchanted_unit.BUILDUP_PT;

		NewStrengthLabel.text = enchanted_unit.STRENGTH.ToString();
		NewStaminaLabel.text = enchanted_unit.STAMINA.ToString();
		NewIntelLabel.text = enchanted_unit.INTELLIGENCE.ToString();
		NewAgilityLabel.text = enchanted_unit.AGILITY.ToString();

		if(info.BUILDUP_PT != enchanted_unit.BUILDUP_PT) {
			// [00b4ff] and [-] are NGUI colour markup around the changed value.
			SelectUnitBuildUpLabel.text = "[00b4ff]" + "+" + enchanted_unit.BUILDUP_PT + "[-]";
		} else {
			SelectUnitBuildUpLabel.text = "+" + enchanted_unit.BUILDUP_PT;
		}
		
		if(before_unit.BUILDUP_PT < enchanted_unit.BUILDUP_PT || (before_unit.BUILDUP_PT == enchanted_unit.BUILDUP_PT && before_unit.BUILDUP_EXP_PERC < enchanted_unit.BUILDUP_EXP_PERC)) {
			GameObject effect = (GameObject)Instantiate(EffectPrefab);
			effect.transform.parent = EffectParent.transform;
			effect.transform.localPosition = new Vector3(0, 0, -10);
			effect.transform.localScale = new Vector3(1f, 0.3f, 1f);
		}

		// 레벨에 따른 처리
		if(info.BUILDUP_PT == 5) {
			SelectUnitBuildExpPercLabel.text = string.Empty;
			
			SelectUnitBuildUpSlider.sliderValue = 0f;
			SliderFade sf = SelectUnitBuildUpSlider.GetComponent<SliderFade>();
			sf.oneIsZero = true;
			if(sf != null) {
				sf.B(enchanted_unit.BUILDUP_PT - before_unit.BUILDUP_PT);
			}
		} else {
			SelectUnitBuildExpPercLabel.text = "[00b4ff]" + enchanted_unit.BUILDUP_EXP_PERC + "%[-]";

			SelectUnitBuildUpSlider.sliderValue = enchanted_unit.BUILDUP_EXP_PERC / 100.0f;
			SliderFade sf = SelectUnitBuildUpSlider.GetComponent<SliderFade>();
			sf.oneIsZero = true;
			if(sf != null) {
				// The value given to sf.B adds the point gain to the new fraction, e.g. gain 1 at
				// 40% gives 1.4.
				sf.B(enchanted_unit.BUILDUP_EXP_PERC / 100.0f + (enchanted_unit.BUILDUP_PT - before_unit.BUILDUP_PT));
			}
		}

		before_unit = enchanted_unit;

		// more gates selectSrc: reaching BUILDUP_PT_MAX in the preview stops further material.
		if(enchanted_unit.BUILDUP_PT >= enchanted_unit.BUILDUP_PT_MAX) {
			more = false;
		} else {
			more = true;
		}

		// cost keeps the last preview's value until endBuildUpLayer zeroes it.
		cost = enchanted_unit.UPGRADE_COST;
		GoldCostLabel.text = string.Format("{0:#,0}", enchanted_unit.UPGRADE_COST);
	}

	/// <summary>
	/// Used when no material is selected: sends the stored unit to the parent via setBuildupInfo
	/// and clears the cost.
	/// </summary>
	void endBuildUpLayer() {
		long selected_seq = MainDataManager.GetBattleManager().gll();
		UnitInfo info = MainDataManager.instance.getUnitInfo(selected_seq);
		gameObject.transform.parent.SendMessage("setBuildupInfo", info);
		cost = 0;
		GoldCostLabel.text = "0";
	}

	/// <summary>
	/// Ignored while loading; needs at least one material and enough gold. If any material has RARE
	/// 2 or 3, the player must confirm, with _enchantUnit as the confirm action.
	/// </summary>
	void enchantUnit() {
		if(loading) return;

		if(SelectedSlotDic.Count == 0) {
			MainViewController.ToastAlert(Localizer.Translate("강화에 사용할 재료를 선택하세요."));
			return;
		}

		A.UserInfo status = MainDataManager.instance.getUserInfo();
		if(status.GOLD < cost) {
			MainViewController.ToastAlert(Localizer.Translate("강화 비용이 부족합니다."));
			return;
		}

		bool hasGoldOrSilver = false;
		foreach(var pair in SelectedSlotDic) {
			UnitInfo info = MainDataManager.instance.getUnitInfo(pair.Key);
			if(info.HERO.RARE == 2 || info.HERO.RARE == 3) {
				hasGoldOrSilver = true;
			}
		}

		if(hasGoldOrSilver) {
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("강화 재료에 골드 또는 실버 영웅이 포함되어 있습니다. 계속하시겠습니까?"), _enchantUnit);
		} else {
			_enchantUnit();
		}
	}

	/// <summary>
	/// Sets loading, records the stored points for cbLoadList, and passes the target seq, the
	/// material seqs and cbEnchantUnit to C.
	/// </summary>
	private void _enchantUnit() {
		loading = true;

		long selected_seq = MainDataManager.GetBattleManager().gll();
		before_buildup_pt = MainDataManager.instance.getUnitInfo(selected_seq).BUILDUP_PT;
		List<long> src_unit_list = new List<long>();
		foreach(var pair in SelectedSlotDic) {
			src_unit_list.Add(pair.Key);
		}

		MainDataManager.GetBattleManager().C(selected_seq, src_unit_list, cbEnchantUnit);
	}

	void cbEnchantUnit(ResponseData ret) {
		// On failure only loading is cleared, so the selection and preview stay as they were.
		if(ret.RESULT) {
			MainDataManager.GetBattleManager().B(cbLoadList);
		} else {
			loading = false;
		}
	}

	/// <summary>
	/// A gain in stored points plays LevelUpEffectPrefab and sends reloadUnitWithAni to the parent,
	/// otherwise reloadUnit. At the cap the layer is reset after 1.5 seconds with a toast and the
	/// rank-up guide; below it the list is rebuilt and the rarity filter reapplied.
	/// </summary>
	void cbLoadList(ResponseData ret) {
		long selected_seq = MainDataManager.GetBattleManager().gll();
		UnitInfo info = MainDataManager.instance.getUnitInfo(selected_seq);

		loading = false;

		if(info.BUILDUP_PT != before_buildup_pt) {
			GameObject effect = (GameObject)Instantiate(LevelUpEffectPrefab);
			effect.transform.parent = BuildupPtLabel.transform;
			effect.transform.localPosition = new Vector3(0, 0, -10);

			gameObject.transform.parent.SendMessage("reloadUnitWithAni");
		} else {
			gameObject.transform.parent.SendMessage("reloadUnit");
		}

		if(info.BUILDUP_PT >= info.BUILDUP_PT_MAX) {
			GameExtensions.InvokeDelayed(this, () => {
				MainViewController.ToastAlert(Localizer.Translate("+5 강화를 완료했습니다."));
				gameObject.transform.parent.SendMessage("initLayer");

				checkRankupGuide();
			}, 1.5f);
		} else {
			initList();

			// Maps popup text back to rarity 0 to 3; any other entry, such as the default, gives
			// -1, meaning no filter.
			int rare = -1;
			string option = SelectPopupList.selection;
			if(option == Localizer.Translate("몬스터")) {
				rare = 0;
			} else if(option == Localizer.Translate("브론즈")) {
				rare = 1;
			} else if(option == Localizer.Translate("실버")) {
				rare = 2;
			} else if(option == Localizer.Translate("골드")) {
				rare = 3;
			}
			setOrder(rare);
		}
	}

	/// <summary>
	/// Same mapping as cbLoadList; ignored until drawMonsterList has created MonsterSlotDic.
	/// </summary>
	void OnHeroTypeChange(string msg) {
		int rare = -1;
		if(msg == Localizer.Translate("몬스터")) {
			rare = 0;
		} else if(msg == Localizer.Translate("브론즈")) {
			rare = 1;
		} else if(msg == Localizer.Translate("실버")) {
			rare = 2;
		} else if(msg == Localizer.Translate("골드")) {
			rare = 3;
		}

		if(MonsterSlotDic == null) return;

		setOrder(rare);
	}

	/// <summary>
	/// Hides cards whose HERO.RARE differs from rare (unless rare is -1), shows the rest only if
	/// still eligible, then lays the grid out again.
	/// </summary>
	void setOrder(int rare) {
		long p_seq = MainDataManager.GetBattleManager().gll();

		foreach(var pair in MonsterSlotDic) {
			UnitInfo unit = MainDataManager.instance.getUnitInfo(pair.Key);

			if(rare != -1) {
				if(unit.HERO.RARE != rare) {
					pair.Value.SetActive(false);
					continue;
				}
			}
			pair.Value.SetActive(unit.ATTACK_TEAM == 0 && unit.UNIT_SEQ != p_seq);
		}

		MonsterGrid.Reposition();
		if(MonsterGrid.transform.parent.GetComponent<UIDraggablePanel>() != null) {
			MonsterGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}
	}

	/// <summary>
	/// Shows the build-up guide once: skipped while a TutorialManager exists, and the flag is saved
	/// before the prefab is spawned and named TutorialManager, which also blocks other guides.
	/// </summary>
	void checkGuide() {
		if(GameObject.Find("TutorialManager") != null) {
			return;
		}

		if(string.IsNullOrEmpty( PlayerPrefsUtil.GetString("DID_BUILDUP_GUIDE") )) {
			PlayerPrefsUtil.SetString("DID_BUILDUP_GUIDE", "Y");
			GameObject obj = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/UNIT_BUILDUP2", typeof(GameObject)));
			obj.name = "TutorialManager";
		}
	}

	/// <summary>
	/// Same pattern as checkGuide, guarded by its own flag, for the rank-up guide.
	/// </summary>
	void checkRankupGuide() {
		if(GameObject.Find("TutorialManager") != null) {
			return;
		}

		if(string.IsNullOrEmpty(PlayerPrefsUtil.GetString("DID_RANKDUP_GUIDE"))) {
			// 1회만 보여 주기
			PlayerPrefsUtil.SetString("DID_RANKDUP_GUIDE", "Y");

			GameObject obj = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/UNIT_RANKUP2", typeof(GameObject)));
			obj.name = "TutorialManager";
		}
	}
}
