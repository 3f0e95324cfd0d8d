/*
 * Fills the detail panel for an item or an accessory. Each set method clears the other kind and
 * shows the name, rank and icon. It then rebuilds the option list, points the drop-location view
 * at the entry, and looks up a recipe whose presence toggles the recipe button. Option rows are
 * instantiated into a grid and stacked by a running row index that clearOptions resets. After each
 * rebuild the draggable panel is reset before the grid repositions the rows.
 */
using UnityEngine;
using A;
using Util;
public class ItemDetailInfoController : MonoBehaviour {
	public UILabel NameLabel;
	public UISlider RankSlider;
	public UISprite IconSprite;
	public UIGrid ItemOptionGrid;
	public GameObject ItemOptionPrefab;
	public GameObject AccOptionPrefab;
	public DropLocationController DropLocCtrl;
	public GameObject RecipeLayer;

	Item item;
	RecipeInfo recipe;
	BMB acc;
	/// <summary>
	/// Counts rows created since the last clear; it sets each new row's y offset and name suffix.
	/// </summary>
	int idx = 0;
	public void setItemInfo(Item item) {
		this.item = item;
		this.acc = null;
		NameLabel.text = this.item.NAME;	
		// Rank is divided by 7, so rank 7 fills the slider.
		RankSlider.sliderValue = item.RANK/7.0f;
		IconSprite.spriteName = item.B;
		setItemOptions();
		if (DropLocCtrl != null) DropLocCtrl.setData("ITEM", item.ITEM_IDX);
		recipe = MainDataManager.GetStageManager().gia("ITEM", item.ITEM_IDX);
		
		setRecipeBtn();
	}
	
	public void setAccessoryInfo(BMB acc) {
		this.acc = acc;
		this.item = null;
		NameLabel.text = acc.NAME;	
		RankSlider.sliderValue = acc.GRADE/7.0f;
		IconSprite.spriteName = acc.D;
		setAccOptions();
		if (DropLocCtrl != null) DropLocCtrl.setData("ACCESSORY", acc.ACCESSORY_IDX);
		recipe = MainDataManager.GetStageManager().gia("ACCESSORY", acc.ACCESSORY_IDX);
		setRecipeBtn();
	}

	void setAccOptions() {
		clearOptions(ItemOptionGrid);
		// An accessory gets a single option row holding its text.
		GameObject option_20 = (GameObject) Instantiate(AccOptionPrefab);
		option_20.transform.FindChild("Label").GetComponent<UILabel>().text 
			= acc.C;
		option_20.transform.parent = ItemOptionGrid.transform;
		option_20.transform.localScale = new Vector3(1,1,1);
		option_20.transform.localPosition = new Vector3(0,0-idx*ItemOptionGrid.cellHeight,-10);
		// The index is padded to two digits, so idx 3 gives "STAT1_OPTION_03" and idx 12 gives
		// "STAT1_OPTION_12".
		option_20.name = "STAT1_OPTION_"+((idx<10)?"0"+idx:""+idx);
		idx++;
		ItemOptionGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();		
		ItemOptionGrid.Reposition();
	}

	void setItemOptions() {
		clearOptions(ItemOptionGrid);
		
		// The four base stats come first under localized names, then the secondary stats with
		// names taken from the item.
		drawStat1(item.STRENGTH, 	MR.B("힘"));
		drawStat1(item.STAMINA, 	MR.B("체력"));
		drawStat1(item.INTELLIGENCE, 	MR.B("지능"));
		drawStat1(item.AGILITY, 	MR.B("민첩"));
			
		drawStat2(item.S_HP,		item.NM_HP );
		drawStat2(item.S_PATT , 	item.NM_PATT  );
		drawStat2(item.S_MATT , 	item.NM_MATT );
		drawStat2(item.S_PDEF , 	item.NM_PDEF );
		drawStat2(item.S_MDEF , 	item.NM_MDEF );
		drawStat2(item.S_HEAL_POWER , 	item.NM_HEAL_POWER );
		drawStat2(item.S_CRI_POWER , 	item.NM_CRI_POWER );
		drawStat2(item.S_ATT_SPEED , 	item.NM_ATT_SPEED );
		drawStat2(item.S_HITRATE_POWER , 	item.NM_HITRATE_POWER );
		drawStat2(item.S_DODGE_POWER , 	item.NM_DODGE_POWER );
		drawStat2(item.S_P_PENETRATION , 	item.NM_P_PENETRATION );
		drawStat2(item.S_M_PENETRATION , 	item.NM_M_PENETRATION );
		drawStat2(item.S_DAMAGE_REDUCE_POWER , 	item.NM_DAMAGE_REDUCE_POWER );
		drawStat2(item.S_SKILL_ATTACK_SPEED , 	item.NM_SKILL_ATTACK_SPEED );
		drawStat2(item.S_REGISTCC ,	item.NM_REGISTCC );
		drawStat2(item.S_REGISTDISEASE ,	item.NM_REGISTDISEASE );
		
		ItemOptionGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();		
		ItemOptionGrid.Reposition();
	}

	public void drawStat1(int stat, string label) {
		// Zero or negative stats get no row, so idx counts only shown rows and there are no gaps.
		if (stat > 0) {
			GameObject option = (GameObject) Instantiate(ItemOptionPrefab);
			option.transform.FindChild("Label").GetComponent<UILabel>().text = label;
			option.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
			option.transform.parent = ItemOptionGrid.transform;
			option.transform.localScale = new Vector3(1,1,1);
			// Each row sits one cell lower: the third row (idx 2) with a cellHeight of 40 sits at
			// y = -80.
			option.transform.localPosition = new Vector3(0,0-idx*ItemOptionGrid.cellHeight,-10);
			option.name = "STAT1_OPTION_"+((idx<10)?"0"+idx:""+idx);	
			idx++;
		}
	}
	public void drawStat2(int stat, string stat_nm) {
		if (stat > 0) {
			GameObject option = (GameObject) Instantiate(ItemOptionPrefab);
			option.transform.FindChild("Label").GetComponent<UILabel>().text = stat_nm;
			option.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
			option.transform.parent = ItemOptionGrid.transform;
			option.transform.localScale = new Vector3(1,1,1);
			option.transform.localPosition = new Vector3(0,0-idx*ItemOptionGrid.cellHeight,-10);
			// Same layout as drawStat1; only the name prefix differs.
			option.name = "STAT2_OPTION_"+((idx<10)?"0"+idx:""+idx);	
			idx++;
		}
	}

	//하위 옵션들을 삭제
	void clearOptions (UIGrid grid) {
		// Resetting idx together with destroying the old rows makes the new list start at the top.
		idx = 0;
		GameExtensions.DestroyChildren(grid);
	}

	void setRecipeBtn() {
		// The recipe button shows only when the last lookup found a recipe.
		if (RecipeLayer != null) RecipeLayer.SetActive(recipe!=null);
	}
	public void showRecipe() {
		if (recipe != null) {
			GameObject cg = GameObject.Find("00_Common");
			MainViewController mvc = cg.GetComponent<MainViewController>();
			// The recipe view returned for this panel is sent the stored recipe by message.
			mvc.showRecipe(this.gameObject).SendMessage("setRecipe", recipe);
		}
	}
}
