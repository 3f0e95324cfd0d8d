/*
 * Shows a level-up popup for a single equipment item or accessory, with its icon, level, rank bar,
 * experience percentage, the player's gold, a grid of stat rows and a list of upgrade recipes.
 * setUserItem and setUserAccessory each choose the target, null out the other kind, draw the info
 * panel and rebuild the recipe list. addLevel redraws the stat grid to preview a number of extra
 * levels for whichever target is set. LevelUpItem checks gold and sends the level-up request, and
 * its callbacks reload the target, then either redraw the popup or close it at max level and tell
 * any open equipment screens to reload.
 */
using System.Collections.Generic;
using A;
using UnityEngine;

public class UnitEquipLevelUpController : MonoBehaviour {

	public UISprite EquipIconSprite;
	public UILabel EquipNameLabel;
	public UILabel EquipLevelLabel;
	public UILabel GoldLabel;
	public UISlider RankSlider;
	public UISprite JobTypeSprite;
	public UILabel JobTypeLabel;

	public UIGrid ItemOptionGrid;
	public GameObject ItemOptionPrefab;
	public GameObject AccOptionPrefab;
	public UILabel ExpPercLabel;

	public GameObject EffectLayer;

	public UIGrid UpgradeGrid;
	public GameObject UpgradePrefab;
	public GameObject UpgradeEmptyLayer;

	public LvUpSrcEquipListController ListController;

	/// <summary>
	/// At most one of user_item and user_acc is non-null after a setter runs, and the null check on
	/// user_item picks the item or accessory branch in addLevel and setRecipeList.
	/// </summary>
	private UserItem user_item;
	private int cost;
	/// <summary>
	/// Row counter for the stat grid: it sets each new row's vertical slot and name suffix, and
	/// clearGrid resets it to 0.
	/// </summary>
	private int idx;

    private A.UserAccessory user_acc;

	// Use this for initialization
	void Start () {
		// Hands setGoldLabel to the equip-char manager as a callback, together with this
		// gameObject, so the gold label can be redrawn from outside this class.
		MainDataManager.GetEquipCharManager().B(A.MEB.WBB.B, base.gameObject, new A.MEB.YBB(this.setGoldLabel));
	}
	
	void OnEnable() {
		// The effect layer is hidden each time the popup is enabled.
		EffectLayer.SetActive(false);
	}

	public void setUserItem(UserItem user_item) {
		// A target already at or above its max level is refused with a toast, and the previous
		// target and display stay as they were.
		if(user_item.LEVEL >= user_item.ITEM.MAX_LEVEL) {
			MainViewController.ToastAlert(A.MR.B("최대 레벨까지 성장했습니다."));
			return;
		}
		this.user_item = user_item;
        user_acc = null;
		setEquipItemInfo();
		setRecipeList();
	}

	void setEquipItemInfo() {
		EquipIconSprite.spriteName = user_item.SPRITE_NAME;
		EquipNameLabel.text = user_item.NAME;
		EquipLevelLabel.text = "LV " + user_item.LEVEL.ToString();
		// Rank is mapped onto the slider's 0..1 range over 7 steps, so rank 3 gives 3/7 ≈ 0.43 and
		// rank 7 fills the bar.
		RankSlider.sliderValue = (float)user_item.RANK / 7f;
		ExpPercLabel.text = user_item.ITEM_EXP_PERC + "%";
		setGoldLabel();

		JobTypeSprite.gameObject.SetActive(true);
		JobTypeLabel.gameObject.SetActive(true);
		A.KR.B(JobTypeSprite, user_item.JOB_TYPE);
		JobTypeLabel.text = A.KR.B(user_item.JOB_TYPE, user_item.SLOT);

		ListController.setTargetEquip (new UserEquip (user_item));

		// Draws the stat grid with 0 added levels, so each base stat shows "+0" until addLevel
		// asks for a preview.
		cbUpgradeCost(0);
	}

	void getUpgradeCost() {
	}

	void setGoldLabel() {
		// The "#,0" format adds group separators and no decimals, so 1234567 gold shows as
		// "1,234,567".
		GoldLabel.text = string.Format ("{0:#,0}", MainDataManager.GetEquipCharManager().gns());
	}

	/// <summary>
	/// Previews the stats after the given number of extra levels, for the item if one is set and
	/// otherwise for the accessory.
	/// </summary>
	public void addLevel(int level) {
        if(user_item != null) {
            cbUpgradeCost(level);
        }else {
            cbAccUpgradeCost(level);
        }
	}

	void cbUpgradeCost(int add_level) {
		UserItem target = user_item;

		clearGrid(ItemOptionGrid);
		
		// The item's data record supplies per-level base stat gains, and the preview adds gain
		// times add_level. For example, STRENGTH 10 with a gain of 2 and add_level 3 shows "10
		// +6".
		Item item_data = MainDataManager.GetStageManager().ghb(target.ITEM_IDX);

		drawUpdateStat1(user_item.STRENGTH, A.MR.B("힘"), item_data.STRENGTH * add_level);
		drawUpdateStat1(user_item.STAMINA, A.MR.B("체력"), item_data.STAMINA * add_level);
		drawUpdateStat1(user_item.INTELLIGENCE, A.MR.B("지능"), item_data.INTELLIGENCE * add_level);
		drawUpdateStat1(user_item.AGILITY, A.MR.B("민첩"), item_data.AGILITY * add_level);
		
		// Each secondary stat gets a row only when its value is above 0, showing the current value
		// with no level preview; the second lambda supplies the row's label.
		drawStat2(item => item.S_HP, item => item.NM_HP);
		drawStat2(item => item.S_PATT, item => item.NM_PATT);
		drawStat2(item => item.S_MATT, item => item.NM_MATT);
		drawStat2(item => item.S_PDEF, item => item.NM_PDEF);
		drawStat2(item => item.S_MDEF, item => item.NM_MDEF);
		drawStat2(item => item.S_HEAL_POWER, item => item.NM_HEAL_POWER);
		drawStat2(item => item.S_CRI_POWER, item => item.NM_CRI_POWER);
		drawStat2(item => item.S_ATT_SPEED, item => item.NM_ATT_SPEED);
		drawStat2(item => item.S_HITRATE_POWER, item => item.NM_HITRATE_POWER);
		drawStat2(item => item.S_DODGE_POWER, item => item.NM_DODGE_POWER);
		drawStat2(item => item.S_P_PENETRATION, item => item.NM_P_PENETRATION);
		drawStat2(item => item.S_M_PENETRATION, item => item.NM_M_PENETRATION);
		drawStat2(item => item.S_DAMAGE_REDUCE_POWER, item => item.NM_DAMAGE_REDUCE_POWER);
		drawStat2(item => item.S_SKILL_ATTACK_SPEED, item => item.NM_SKILL_ATTACK_SPEED);
		drawStat2(item => item.S_REGISTCC, item => item.NM_REGISTCC);
		drawStat2(item => item.S_REGISTDISEASE, item => item.NM_REGISTDISEASE);
		// The scroll panel is reset before Reposition so the rebuilt rows are laid out from the
		// top.
		ItemOptionGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		ItemOptionGrid.Reposition();
	}
	
	public void drawStat1(int stat, string label) {
		if(stat > 0){
			GameObject obj = (GameObject)Object.Instantiate (ItemOptionPrefab);
			obj.transform.FindChild ("Label").GetComponent<UILabel> ().text = label;
			obj.transform.FindChild ("Label_Stat").GetComponent<UILabel> ().text = stat.ToString ();
			obj.transform.parent = ItemOptionGrid.transform;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			// Rows stack downward by cell height. With idx 2 and cellHeight 40 the row sits at y =
			// -80, and z = -10 is used for every row.
			obj.transform.localPosition = new Vector3 (0, 0 - idx * ItemOptionGrid.cellHeight, -10);
			obj.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
			idx++;
		}
	}

	/// <summary>
	/// Unlike drawStat1 and drawStat2, this always adds a row, even when the stat is 0, so all four
	/// base stats are always listed.
	/// </summary>
	public void drawUpdateStat1(int stat, string label, int add) {
		GameObject obj = (GameObject)Object.Instantiate (ItemOptionPrefab);
		obj.transform.FindChild ("Label").GetComponent<UILabel> ().text = label;
		// The [00b4ff]...[-] markup is NGUI colour syntax that tints only the "+add" part, giving
		// for example "10 [00b4ff]+6[-]".
		obj.transform.FindChild ("Label_Stat").GetComponent<UILabel> ().text = stat.ToString () + " [00b4ff]+" + add + "[-]";
		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, 0 - idx * ItemOptionGrid.cellHeight, -10);
		obj.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
		idx++;
	}


	public void drawStat2(System.Func<UserItem, int> t, System.Func<UserItem, string> t2) {
		if(t(user_item) > 0){
			GameObject obj = (GameObject)Object.Instantiate (ItemOptionPrefab);
			obj.transform.FindChild ("Label").GetComponent<UILabel> ().text = t2(user_item);
			obj.transform.FindChild ("Label_Stat").GetComponent<UILabel> ().text = t(user_item).ToString ();
			obj.transform.parent = ItemOptionGrid.transform;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = new Vector3 (0, 0 - idx * ItemOptionGrid.cellHeight, -10);
			obj.name = "STAT2_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
			idx++;
		}
	}

	/// <summary>
	/// Resetting idx here is what lets the next rows start again at the top slot after the old
	/// children are destroyed.
	/// </summary>
	void clearGrid(UIGrid grid) {
		idx = 0;
		Util.GameExtensions.DestroyChildren(grid);
		grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	void LevelUpItem() {
		UserInfo value = MainDataManager.GetEquipCharManager().gmp();
		// Level-up is refused with a toast when the player's gold is below the stored cost.
		if(value.GOLD < this.cost) {
			MainViewController.ToastAlert(A.MR.B("성장 비용이 부족합니다."));
			return;
		}
        // Only the branch for the currently set target sends a request, because the setters null
        // out the other kind.
        if(user_item != null) {
		    MainDataManager.GetBattleManager().C(user_item.USER_ITEM_SEQ, new System.Action<A.VLB>(this.cbLevelUpItem));
		}
        if(user_acc != null) {
            MainDataManager.GetBattleManager().D(user_acc.USER_ACCESSORY_SEQ, new System.Action<A.VLB>(this.cbLevelUpAcc));
        }
	}

	void cbLevelUpItem(VLB ret) {
		// On a successful result it calls the equip-char manager, then sends a follow-up request
		// whose callback reloads the item; a failed result stops the chain here.
		if(ret.RESULT) {
			MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);
			MainDataManager.GetBattleManager().C(new System.Action<A.VLB>(this.cbLevelUpItem1));
		}
	}

    void cbLevelUpAcc(VLB ret) {
        if(ret.RESULT) {
            MainDataManager.GetBattleManager().D(new System.Action<A.VLB>(this.cbLevelUpAcc1));
        }
    }

	void cbLevelUpItem1(VLB ret1) {
		// The item is re-read by its sequence number. If it is still below max level, setUserItem
		// redraws the popup; otherwise a toast is shown and the popup closes.
		UserItem upd_item = MainDataManager.GetBattleManager().glu(user_item.USER_ITEM_SEQ);
		if(upd_item.LEVEL < upd_item.ITEM.MAX_LEVEL) {
			setUserItem(upd_item);
		}else{
			MainViewController.ToastAlert(A.MR.B("최대 성장 레벨입니다."));
			this.gameObject.SetActive(false);
		}

		// Each screen that may show this equipment is told to reload through
		// SendMessage("reloadEquip"), but only when its root object is currently found in the
		// scene.
		if(GameObject.Find("04_Team") != null){
			A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
		}

		if(GameObject.Find("06_01_Inventory") != null){
			A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("reloadEquip");
		}

		if(GameObject.Find("06_New_Inventory") != null){
			A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("reloadEquip");
		}
	}

    void cbLevelUpAcc1(VLB ret1) {
		// Mirrors cbLevelUpItem1 for accessories: it re-reads the accessory by sequence number and
		// then redraws, or closes at max level.
		A.UserAccessory upd_item = MainDataManager.GetBattleManager().B(user_acc.USER_ACCESSORY_SEQ);
		if(upd_item.LEVEL < upd_item.ACCESSORY.MAX_LEVEL) {
			setUserAccessory(upd_item);
		}else{
			MainViewController.ToastAlert(A.MR.B("최대 성장 레벨입니다."));
			this.gameObject.SetActive(false);
		}

		if(GameObject.Find("04_Team") != null){
			A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
		}

		if(GameObject.Find("06_01_Inventory") != null){
			A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("reloadEquip");
		}

		if(GameObject.Find("06_New_Inventory") != null){
			A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("reloadEquip");
		}
	}

    public void setUserAccessory(A.UserAccessory user_acc) {
        // Accessories at or above max level are refused the same way as items, leaving the current
        // state unchanged.
        if(user_acc.LEVEL >= user_acc.ACCESSORY.MAX_LEVEL) {
			MainViewController.ToastAlert(A.MR.B("최대 레벨까지 성장했습니다."));
			return;
		}
        this.user_acc = user_acc;
        user_item = null;
        setEquipAccInfo();
        setRecipeList();
    }

    void setEquipAccInfo() {
        EquipIconSprite.spriteName = user_acc.SPRITE_NAME;
		EquipNameLabel.text = user_acc.NAME;
		EquipLevelLabel.text = "LV " + user_acc.LEVEL.ToString();
		// Accessories fill the rank bar from GRADE over the same 7 steps.
		RankSlider.sliderValue = (float)user_acc.GRADE / 7f;
		setGoldLabel();

		ListController.setTargetEquip (new UserEquip (user_acc));

		// Accessories have no job-type icon, so the sprite is hidden and the label gets a fixed
		// text instead.
		JobTypeSprite.gameObject.SetActive(false);
		JobTypeLabel.gameObject.SetActive(true);
		JobTypeLabel.text = A.MR.B("장신구");
		ExpPercLabel.text = user_acc.ACC_EXP_PERC + "%";

		cbAccUpgradeCost(0);
    }

	void getAccUpgradeCost() {
	}

	/// <summary>
	/// Accessories get a single row, and its whole text comes from GetStatValue for the requested
	/// extra levels.
	/// </summary>
	void cbAccUpgradeCost(int add_level) {
		clearGrid(ItemOptionGrid);
		
		GameObject obj = (GameObject)Object.Instantiate (AccOptionPrefab);
		obj.transform.FindChild ("Label").GetComponent<UILabel> ().text = user_acc.GetStatValue (add_level);
		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, 0 - idx * ItemOptionGrid.cellHeight, -10);
		obj.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
		idx++;
	}

	void closePopup() {
		this.gameObject.SetActive(false);
	}

	void setRecipeList() {
		// Recipes are looked up by the kind key "ITEM" or "ACCESSORY" together with the target's
		// index. Each recipe gets its own prefab instance, configured through
		// SendMessage("setRecipe").
		Util.GameExtensions.DestroyChildren (UpgradeGrid);
		List<A.RecipeInfo> lstRecipe = null;
        if(user_item != null) {
		    lstRecipe = MainDataManager.GetStageManager().B("ITEM", user_item.ITEM_IDX);
        }else {
            lstRecipe = MainDataManager.GetStageManager().B("ACCESSORY", user_acc.ACCESSORY_IDX);
        }
		foreach(RecipeInfo recipe in lstRecipe) {
			GameObject obj = (GameObject)Object.Instantiate (UpgradePrefab);
			obj.SendMessage ("setRecipe", recipe);
			obj.transform.parent = UpgradeGrid.transform;
			obj.transform.localPosition = new Vector3 (0, 0, -10);
			obj.transform.localScale = new Vector3 (1, 1, 1);
		}
		Util.GameExtensions.ResetDraggablePanel (UpgradeGrid);
		UpgradeGrid.Reposition ();
		// The empty-state layer shows only when no recipe was found.
		UpgradeEmptyLayer.SetActive (lstRecipe.Count == 0);
	}
}
