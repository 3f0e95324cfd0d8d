/*
 * A unit card in the growth list that feeds the selected growth item into the unit as experience.
 * selectUnit sends one item at once, but only inside the half-second window that startExp opens.
 * If the list has not moved 30 units by the end of that window, a loop counts items one by one and
 * previews the level and exp locally with ADD_EXP. The whole count is sent in one request when
 * endExp is called, items run out, or the hero's max level is reached. Server results are written
 * back into the managers, the inventory grow list is refreshed, and the card is redrawn.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using GameCore;

public class UnitForLevelupController : MonoBehaviour {
	
	public UISprite HeroIconSprite;
	public UISprite HeroRareSprite;
	
	public UISlider RankSlider;
	
	public UILabel HeroNameLabel;
	public UILabel HeroLevelLabel;
	
	public GameObject TeamCheckLayer;
	
	public UISlider ExpSlider;
	public UILabel ExpPercLabel;
	
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	
	public UILabel BuildUpPtLabel;
	public GameObject BuildUpLayer;
	
	public GameObject LevelUpEffectPrefab;
	
	public UILabel UseCountLabel;
	
	public UISprite HeroFrameSprite;
	
	/// <summary>
	/// Exp granted per item, keyed by the item's RANK as a string. tempCalc multiplies it by the
	/// count used.
	/// </summary>
	Dictionary<string, int> expMap;
	UnitInfo unit;
	/// <summary>
	/// Blocks a second request while one is pending. It is cleared in the request callbacks, or
	/// right away when no item is left.
	/// </summary>
	bool doing = false;
	
	
	/// <summary>
	/// Keeps the counting loop going. It is cleared by endExp, by running out of items, by reaching
	/// the max level, or by a request's reply.
	/// </summary>
	bool continue_exp = false;
	/// <summary>
	/// Holds the previous preview step, so each step can tell whether the preview crossed a level.
	/// </summary>
	UnitInfo tempUnit;
	int use_cnt;
	/// <summary>
	/// Tells the next loop step to submit the accumulated count instead of counting.
	/// </summary>
	bool send = false;
	
	
	private void OnEnable() {
		doing = false;
		continue_exp = false;
		send = false;
		
		if(HeroRareSprite != null) {
			HeroRareSprite.SetLinkVisibleAll(transform);
		}
	}
	
	private void setExpMap(Dictionary<string, int> expMap) {
		this.expMap = expMap;
	}

	private void setUnit(UnitInfo unit) {
		this.unit = unit;
		
		
		HeroIconSprite.spriteName = unit.SPRITE_NAME;
		if(HeroFrameSprite != null) {
			HeroFrameSprite.spriteName = unit.HERO.H;
		}
		SR.B(RankSlider, unit);
		// Rank 6 fills the slider; for example, rank 3 gives 0.5.
		RankSlider.sliderValue = unit.RANK / 6f;
		
		
		HeroNameLabel.text = unit.HERO_NAME;
		HeroLevelLabel.text = "LV" + unit.LEVEL;

		TeamCheckLayer.SetActive(unit.ATTACK_TEAM == 1);

		BuildUpPtLabel.text = "+" + unit.BUILDUP_PT;
		BuildUpLayer.SetActive(unit.BUILDUP_PT > 0);
		
		
		ExpPercLabel.text = unit.EXP_PERC + "%";
		ExpSlider.sliderValue = unit.EXP_PERC / 100f;
			
		SliderFade f = ExpSlider.GetComponent<SliderFade>();
		if(f != null) {
			f.C(unit.EXP_PERC / 100f);
		}
		
		KR.B(JobIconSprite, unit.JOB_TYPE);
		JobNameLabel.text = unit.JOB_NAME;
		
		gameObject.name = unit.LVUP_CARD_NAME(3);
		
		// A level-30 card is hidden and the grid repositioned at once, because Destroy only takes
		// effect at the end of the frame.
		if(unit.LEVEL == 30)
		{
			gameObject.SetActive(false);
			gameObject.transform.parent.GetComponent<UIGrid>().Reposition();
			Destroy(gameObject);
		}
			
		setName(0);
	}
	
	private void setUpdate() 
	{
		UnitInfo unit = MainDataManager.GetBattleManager().glv(this.unit.UNIT_SEQ);
		// The new record is compared with the stored one before this.unit is replaced at the end,
		// so the effect and the slider target use the old level.
		if(unit.LEVEL > this.unit.LEVEL) {
			GameObject p = (GameObject)Instantiate(LevelUpEffectPrefab);
			p.transform.parent = HeroLevelLabel.gameObject.transform;
			p.transform.localPosition = new Vector3(0, 0, - 10000);
			p.transform.localScale = new Vector3(1, 1, 1);
		}
		
		if(unit.LEVEL == 30) {
			
			MainViewController.Alert(Localizer.Translate("최대 성장 레벨입니다."));
		}
		
		
		
		HeroLevelLabel.text = "LV" + unit.LEVEL;
			
		ExpPercLabel.text = unit.EXP_PERC + "%";

		SliderFade f = ExpSlider.GetComponent<SliderFade>();
		if(f != null) {
			// The target adds the levels gained to the exp fraction, e.g. going from level 5 to 6
			// and ending at 20% gives 1 + 0.2 = 1.2.
			f.B(unit.EXP_PERC / 100f + (unit.LEVEL - this.unit.LEVEL));
		}
		
		this.unit = unit;
	}
	
	private void setItems() {
	}
	
	
	private void selectUnit() {
		// check_scroll is false until startExp sets it, and checkStart clears it half a second
		// later, so this only acts inside that window.
		if(!check_scroll)
			return;
		if(doing)
			return;
		doing = true;
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		UserEssence essence = MainDataManager.GetEquipCharManager().goy(essence_idx);
		if(essence.CNT > 0)
		{
			UseCountLabel.text = "X1";
			UseCountLabel.text = "";
			// Requests one item for this unit. doing is cleared as soon as the reply arrives,
			// whether or not the request succeeded.
			MainDataManager.GetBattleManager().B(unit.UNIT_SEQ, essence_idx, 1, (EssenceResult ret) => {
				doing = false;
				if(!ret.RESULT) {
					MainViewController.ToastAlert(Localizer.Translate("영웅 성장 중 오류가 발생했습니다."));
					return;
				}
				MainDataManager.GetBattleManager().B(ret.UNIT);
				MainDataManager.GetEquipCharManager().B(ret.USER_ESSENCE);
				
				setUpdate();
				UseCountLabel.text = "";
				
				UserEssence d = MainDataManager.GetEquipCharManager().goq(essence_idx);
				
				// 모든 성장 재료창 갱신해 주기
				GameObject o = GameObject.Find("Camera/06_01_Inventory/Left/Info_Grow");
				if(o != null) {
					if(o.activeInHierarchy)
					{
						o.GetComponent<GrowListController>().setUserEssence(d);
					}
				}

				o = GameObject.Find("Camera/06_New_Inventory/02_Main/03_Grow/Info_Grow");
				if(o != null) {
					if(o.activeInHierarchy)
					{
						o.GetComponent<GrowListController>().setUserEssence(d);
					}
				}
				
			});
		}
		else
		{
			MainViewController.ToastAlert(Localizer.Translate("성장 보석이 없습니다."));
			doing = false;
		}
	}
	
	float y;
	bool check_scroll;
	private void startExp() {
		// Records the list's position (the grandparent's y) so checkStart can tell whether the
		// list moved during the wait.
		y = gameObject.transform.parent.parent.localPosition.y;
		TimeoutHelper.ExecWithTimeout(this, checkStart, 0.5f);
		continue_exp = true;
		check_scroll = true;
	}
	
	void checkStart() {
		float y = gameObject.transform.parent.parent.localPosition.y;
		// A move of less than 30 units counts as holding still: from y 200 to 215 starts the loop,
		// to 240 does not. Either way the single-item window closes.
		if(Mathf.Abs(this.y - y) < 30) 
		{
			if(continue_exp) {
				_startExp();
			}
		}
		check_scroll = false;
	}
	
	private void _startExp() {
		
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		
		UserEssence essence = MainDataManager.GetEquipCharManager().goq(essence_idx);
		
		// Only growth items with TYPE 3 start the loop; for any other type nothing is counted.
		if(essence.ESSENCE.TYPE != 3) return;
		
		UnitInfo unit = MainDataManager.GetBattleManager().glv(this.unit.UNIT_SEQ);
		tempUnit = new UnitInfo();
		// tempUnit starts from the stored unit, so the first preview step measures level change
		// from there.
		MainDataManager.GetBattleManager().C(tempUnit, unit);
		
		use_cnt = 0;
		send = false;
		_startUnitExp();
	}
	
	private void endExp() {
		send = true;
		continue_exp = false;
	}
	
	private void _startUnitExp() {
		if(send) {
			sendExp();
			return;
		}
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		UserEssence essence = MainDataManager.GetEquipCharManager().goy(essence_idx);
		
		// CNT minus the count already used is what remains; CNT 5 with use_cnt 5 ends the loop.
		if(essence.CNT - use_cnt > 0) {
			if(continue_exp)
			{
				use_cnt++;
				if(use_cnt > 1) {
					// The count label appears only from the second item on.
					UseCountLabel.text = "X" + use_cnt;
				} else {
					UseCountLabel.text = "";
				}
				
				tempCalc();
			}
		} else {
			// With no items left, counting stops, the send branch above runs at once, and then the
			// player is told.
			continue_exp = false;
			send = true;
			_startUnitExp();
			
			MainViewController.ToastAlert(Localizer.Translate("성장재료를 모두 소비했습니다."));
		}
		
	}
	
	private void tempCalc() {
		UnitInfo unit = MainDataManager.GetBattleManager().glv(this.unit.UNIT_SEQ);
		// Each step rebuilds the preview from the stored unit and applies the full count, e.g. 3
		// items at 100 exp each add 300 to the stored unit.
		UnitInfo tempUnit = new UnitInfo();
		MainDataManager.GetBattleManager().C(tempUnit, unit);
		
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		UserEssence essence = MainDataManager.GetEquipCharManager().goy(essence_idx);
		
		tempUnit.ADD_EXP(use_cnt * expMap[essence.RANK.ToString()]);
		
		HeroLevelLabel.text = "LV" + tempUnit.LEVEL;
			
		ExpPercLabel.text = tempUnit.EXP_PERC + "%";
		ExpSlider.sliderValue = tempUnit.EXP_PERC / 100f;
		
		SliderFade f = ExpSlider.GetComponent<SliderFade>();
		if(f != null) {
			f.B(tempUnit.EXP_PERC / 100f + (tempUnit.LEVEL - this.tempUnit.LEVEL));
		}
		
		// Compares with the previous step's preview held in this.tempUnit, so the effect plays
		// once for each step that crosses a level.
		if(tempUnit.LEVEL - this.tempUnit.LEVEL > 0) {
			GameObject p = (GameObject)Instantiate(LevelUpEffectPrefab);
			p.transform.parent = HeroLevelLabel.gameObject.transform;
			p.transform.localPosition = new Vector3(0, 0, - 10000);
			p.transform.localScale = new Vector3(1, 1, 1);
		}
		
		this.tempUnit = tempUnit;
		
		// Reaching HERO_LV_MAX stops counting, and the step scheduled below then sends.
		if(tempUnit.LEVEL >= tempUnit.HERO.HERO_LV_MAX) {
			MainViewController.Alert(Localizer.Translate("최대 성장 레벨입니다."));
			continue_exp = false;
			send = true;
		}
		// The loop speeds up: 0.3 s after the first item, 0.2 s for items 2 to 4, then 0.1 s.
		float delay = (use_cnt == 1) ? 0.3f : (use_cnt < 5) ? 0.2f : 0.1f;
		TimeoutHelper.ExecWithTimeout(this, _startUnitExp, delay);
	}
	
	private void sendExp() {
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		UserEssence essence = MainDataManager.GetEquipCharManager().goy(essence_idx);
		// Sends only when the count fits the stock and is above zero. While a request is out,
		// doing makes a repeat call return.
		if(essence.CNT - use_cnt >= 0) {
			if(use_cnt > 0) {
				if(doing)
					return;
				doing = true;
				MainDataManager.GetBattleManager().B(unit.UNIT_SEQ, essence.ESSENCE_IDX, use_cnt, cbContinueAddUnitExp);
			}
		}
	}
	
	private void cbContinueAddUnitExp(EssenceResult ret) {
		UseCountLabel.text = "";
		// On failure the card is redrawn from the manager's stored record, which replaces the
		// preview.
		if(ret.RESULT) {
			
		} else {
			continue_exp = false;
			doing = false;
			
			MainViewController.ToastAlert(Localizer.Translate("영웅 성장 중 오류가 발생했습니다."));
			UnitInfo unit = MainDataManager.GetBattleManager().glv(this.unit.UNIT_SEQ);
			setUnit(unit);
			return;
		}
		// On success the returned unit and item stock are written back before the card is redrawn
		// from ret.UNIT.
		MainDataManager.GetBattleManager().B(ret.UNIT);
		MainDataManager.GetEquipCharManager().B(ret.USER_ESSENCE);
		
		int essence_idx = MainDataManager.GetEquipCharManager().gol();
		UserEssence essence = MainDataManager.GetEquipCharManager().goy(essence_idx);
		
		GameObject o = GameObject.Find("Camera/06_New_Inventory/02_Main/03_Grow/Info_Grow");
		if(o != null && o.activeInHierarchy) {
			o.GetComponent<GrowListController>().setUserEssence(essence);
		}
		
		
		setUnit(ret.UNIT);
		continue_exp = false;
		doing = false;
	}
	
	public void setName(int idx) {
		// Returns when no unit has been assigned by setUnit yet.
		if(unit == null)
			return;
		gameObject.name = unit.CARD_NAME(idx); 
	}
	
	public void setDpJobtype(int job_type) { // 0은 상위 3차 모두 풀어주는데 사용
		// Any other value shows the card only when it matches the unit's job type.
		if(job_type == 0)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(job_type == unit.JOB_TYPE);
	}
	
}
