/*
 * Drives the equipment level-up material picker: it lists candidate material equips for one target
 * equip, previews the resulting level, experience and gold cost, and submits the upgrade.
 * setTargetEquip stores the target and a baseline level/exp, then drawEquipList rebuilds the
 * candidate grid. LocalCalc turns the chosen materials into a predicted level and exp, and setData
 * or setInitData shows it against that baseline and reports the gained levels to the parent
 * UnitEquipLevelUpController. LevelUpItem sends SelectedList to the battle manager, and the server
 * callback feeds the refreshed equip back through updateTargetEquip.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using A;

public partial class LvUpSrcEquipListController : MonoBehaviour {


	public UIGrid EquipGrid;

	public GameObject EquipPrefab;

	public UIGrid SelectedEquipGrid;

	public GameObject SelEquipPrefab;
	
	public UILabel CostLabel;

	public UnitEquipLevelUpController LevelUpController;
	
	public UISlider ExpSlider;
	public UILabel LevelLabel;
	public UILabel ExpPercLabel;

	public GameObject EmptyLayer;

	public GameObject LevelUpEffect;
	public GameObject Effect;
	public GameObject EffectLayer;
	public GameObject BlockLayer;

	//장비 강화 대상
	private UserEquip	selectedEquip = null;

	//현재 마우스-클릭한 장비
	private List<UserEquip> SelectedList = null;

	/// <summary>
	/// Chosen materials keyed by string; getEnchantExp previews from its values.
	/// </summary>
	private Dictionary<string, UserEquip> selDic = null;

	/** 장비 강화에 필요한 비용 */
	private int levelup_cost = 0; 

	//강화 갱신 전 원래 레벨과 경험치
	private int b_level;
	/// <summary>
	/// b_level and b_exp hold the last displayed level and exp, not the stored ones; setData
	/// advances them after each preview so the fill and effects are relative to the previous
	/// preview.
	/// </summary>
	private int b_exp;

	void Start () {
	
	}

	/// <summary>
	/// Each enable hides the empty notice and resets the exp slider fill to 0.
	/// </summary>
	void OnEnable () {
		EmptyLayer.SetActive(false);


		SliderFade fillprojs = ExpSlider.GetComponent<SliderFade>();
		fillprojs.oneIsZero = true;
		if ( fillprojs != null ) {
			fillprojs.C( 0 );
		}
	}

	//장비 강화 대상 갱신
	public void updateTargetEquip(UserEquip userEquip) {
		// Compares the old target with the refreshed one before setTargetEquip replaces it, so a
		// target must already be set. Switching EffectLayer off and on again makes its enable-time
		// behaviour run anew on a level gain.
		if(selectedEquip.LEVEL < userEquip.LEVEL){
			EffectLayer.SetActive (false);
			EffectLayer.SetActive (true);
		}
		setTargetEquip(userEquip);

		// At max level, input is blocked and the parent panel closes after 2 seconds.
		if(userEquip.LEVEL >= userEquip.MAX_LEVEL){
			BlockLayer.SetActive(true);
			Util.GameExtensions.InvokeDelayed(this, () => {
				this.gameObject.transform.parent.gameObject.SetActive(false);
			}, 2.0f);
		}

	}

	//강화 대상 장비 변경
	public void setTargetEquip(UserEquip userEquip)
	{

		BlockLayer.SetActive(false);
		
		selectedEquip = userEquip;
		
		// Baseline for the level and exp effects in setData.
		b_level = selectedEquip.LEVEL;
		b_exp = selectedEquip.EXP;
		
		drawEquipList();
		
	}

	private void drawEquipList() {

		// A redraw discards any earlier material selection.
		SelectedList = new List<UserEquip> ();

		Util.GameExtensions.DestroyChildren (EquipGrid);

		List<UserEquip> list = MainDataManager.GetBattleManager().gjr ();

		foreach (UserEquip ue in list) {
			// Candidates must rank at or below the target and must not be the target itself
			// (matched by KEY).
			if(selectedEquip.RANK >= ue.RANK) {
				if(selectedEquip.KEY != ue.KEY){

				GameObject newobj = (GameObject)Instantiate (EquipPrefab);
				newobj.transform.parent = EquipGrid.transform;
				newobj.transform.localPosition = new Vector3 (0, 0, -10);
				newobj.transform.localScale = new Vector3 (1, 1, 1);

				newobj.GetComponent<UserEquipMiniInfoController>().setUserEquip(ue);
				newobj.GetComponent<UserEquipMiniInfoController>().setName(1);

				newobj.GetComponent<UICheckbox>().isChecked = false;

				}
			}
		}

		EquipGrid.Reposition ();
		Util.GameExtensions.ResetDraggablePanel (EquipGrid);

		// The preview starts with nothing selected.
		selectUserEquip (null);
	}

	//등록 취소 버튼을 클릭시에, 골드 팝업창을 닫는다
	private void closePopup() {
		this.gameObject.SetActive(false);
	}

	private void getEnchantExp(){
		List<UserEquip> src_unit_list = new List<UserEquip> ();

		// Only the values are used; the keys just keep one entry per material.
		foreach (KeyValuePair<string, UserEquip> kvp in selDic) {
			src_unit_list.Add (kvp.Value);
		}

		LocalCalc (src_unit_list);
	}


	private void LocalCalc(List<UserEquip> src_unit_list) 
	{
		int total_enchant_point = 0;
		int total_exp = 0;
		
		// Reset first, so an empty selection leaves the cost at 0 for LevelUpItem's gold check.
		levelup_cost = 0;
		
		//레벨당 필요한 경험치
		int lev_exp = (int)MainDataManager.GetStageManager().C(selectedEquip.RANK);
		
		int exp = selectedEquip.EXP;
		int lev = selectedEquip.LEVEL;
		int MAX_LEV = selectedEquip.MAX_LEVEL;
		
		// With no materials the display falls back to the stored level and EXP_PERC, with no
		// effects.
		if (src_unit_list.Count == 0) {
			CostLabel.text = "0";
			setInitData(lev, exp);
			return;
		}
		
		foreach(UserEquip uu in src_unit_list)
		{
			// Cost is rank times the per-rank cost from the stage manager's cjf, summed over
			// materials; the exp added per material is the value C returns for its rank.
			total_enchant_point += uu.RANK * MainDataManager.GetStageManager().cjf.equipLevelUpCostByRank;
			total_exp += (int)MainDataManager.GetStageManager().C(uu.RANK);
		}
		
		exp += total_exp;
		
		//레벨업
		bool isLoop = true;
		
		// Spends exp one level at a time until too little is left or MAX_LEV is reached. Example:
		// exp 3, threshold 4, materials give 10, so exp is 13 → levels +3, remainder 1. Leftover
		// exp above the cap is kept here, and setData zeroes it.
		while (isLoop) {
			if (lev >= MAX_LEV) {
				isLoop = false;
			} else {
				if (exp >= lev_exp) {
					lev += 1;
					exp = exp - lev_exp;
				} else {
					isLoop = false;
				}
			}
		}
		
		levelup_cost = total_enchant_point;
		// Comma-grouped gold figure, e.g. 12500 → "12,500".
		CostLabel.text = string.Format("{0:0,#}", total_enchant_point); 
		
		
		setData(lev,exp);
		
	}

	private void setData(int level, int exp) {

		// A level effect plays on a rise past the last preview, and an exp effect plays when exp
		// rises without a level loss.
		if(level > b_level) {
			GameObject levelEffect = (GameObject)Instantiate (LevelUpEffect);
			levelEffect.transform.parent = LevelLabel.transform;
			levelEffect.transform.localPosition = new Vector3(0, 0 ,-10);
			levelEffect.transform.localScale = new Vector3(1, 0.3f, 1);
		}

		if(level >= b_level && exp > b_exp) {
			GameObject effect = (GameObject)Instantiate (Effect);
			effect.transform.parent = ExpPercLabel.transform;
			effect.transform.localPosition = new Vector3(0, 0 ,-10);
			effect.transform.localScale = new Vector3(1, 0.3f, 1);
		}

		//최대 레벨일 때 경험치 처리
		if (level >= selectedEquip.MAX_LEVEL) {
			exp = 0;

		}

		b_exp = exp;

		// The exp needed per level for display is 2^(RANK-1), e.g. rank 3 → 4. The fill adds the
		// whole levels gained since the last preview: exp 1 with 3 levels gained gives 0.25 + 3 =
		// 3.25.
		float need_exp = Mathf.Pow(2, (selectedEquip.RANK - 1));

		float exp_perc = exp / need_exp;
		float fill =  exp / need_exp + (level - b_level);

		b_level = level;

		SliderFade fillprojs = ExpSlider.GetComponent<SliderFade>();
		fillprojs.oneIsZero = true;
		if ( fillprojs != null ) {
			fillprojs.B( fill );
		}

		LevelLabel.text = "LV [00b4ff]" + level + "[-]";
		// The percent is truncated by integer division: 0.4567 → 456 / 10 → "45%".
		ExpPercLabel.text = "[00b4ff]" + (float)((int)(exp_perc * 1000) / 10) + "%[-]";

		// Passes the previewed gain over the stored level, not over the last preview.
		gameObject.transform.parent.GetComponent<UnitEquipLevelUpController>().addLevel (level - selectedEquip.LEVEL);

	}

	private void setInitData(int level, int exp) {

		float need_exp = Mathf.Pow(2, (selectedEquip.RANK - 1));

		float fill =  exp / need_exp + (level - b_level);
		b_level = level;

		SliderFade fillprojs = ExpSlider.GetComponent<SliderFade>();
		fillprojs.oneIsZero = true;
		if ( fillprojs != null ) {
			fillprojs.B( fill );
		}

		LevelLabel.text = "LV " + level;
		ExpPercLabel.text = selectedEquip.EXP_PERC + "%";

		gameObject.transform.parent.GetComponent<UnitEquipLevelUpController>().addLevel (0);

	}

	//강화 실행
	//최종 선택한 장비를 서버로 보낸다.
	public void  LevelUpItem() {

		// Validated in this order: some material selected, then enough gold for the cost from the
		// last preview.
		if (SelectedList.Count == 0) {
			MainViewController.ToastAlert (Localizer.Translate("재료 장비를 선택하세요."));
			return;
		}

		UserInfo ua = MainDataManager.instance.getUserInfo ();

		if (ua.GOLD < levelup_cost) {
			MainViewController.ToastAlert(JR.B("GOLD"));
			return;
		}

		List<long> item_list = new List<long> ();
		List<long> acc_list = new List<long> ();
		bool isCompliated = false;

		//강화에 필요한 장비 정보
		foreach (UserEquip uu in SelectedList)
		{
			// Each material goes to the item list if it wraps a user item, or else to the
			// accessory list by its accessory sequence.
			if(uu.user_item != null){
				item_list.Add(uu.user_item.USER_ITEM_SEQ);
			}else{
				acc_list.Add(uu.user_acc.USER_ACCESSORY_SEQ);
			}

			isCompliated = isCompliated || uu.EQUIPED;
		}

		//착용한 장비 사용을 체크
		if (isCompliated) {
			MainViewController mvc =  GameObject.Find ("00_Common").GetComponent<MainViewController> ();  
			mvc.confirm(Localizer.Translate("다른 영웅에 장착된 장비를 성장 재료로 사용하시겠습니까?"), delegate(){
				this._doLevelUp(item_list, acc_list);
			});
		} else {
			this._doLevelUp (item_list, acc_list);
		}
	}


	/** 실제로 레벨업 */
	private void _doLevelUp(List<long> item_list, List<long> acc_list) {
		
		// The target's kind picks both the request type and how the refreshed target is reloaded
		// afterwards.
		string type;
				
		if (selectedEquip.user_item != null) {
			type = "ITEM";
		} else {
			type = "ACCESSORY";
		}


		MainDataManager.GetBattleManager().D (type, selectedEquip.SEQ, item_list, acc_list, delegate(VLB ret) {
			// Runs after the server replies. It clears the cost, reloads equip views in the team
			// and inventory screens when those exist, then rebuilds the target from the updated
			// data so the list and preview start over.
			CostLabel.text = "0";
			levelup_cost = 0;
			
			if(GameObject.Find("04_Team") != null) {
				RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
			}

			if(GameObject.Find("06_New_Inventory") != null) {
				RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("reloadEquip");
			}

			if(type == "ITEM"){
				UserItem userItem = MainDataManager.instance.getUserItem( selectedEquip.SEQ );
				
				updateTargetEquip( new UserEquip(userItem) );

				gameObject.transform.parent.SendMessage("setUserItem", userItem);


			}else{
				UserAccessory uAcc = MainDataManager.instance.getUserAccessoryBySeq( selectedEquip.SEQ );
				updateTargetEquip( new UserEquip(uAcc) );
				gameObject.transform.parent.SendMessage("setUserAccessory", uAcc);
			}
		});

	}

}
