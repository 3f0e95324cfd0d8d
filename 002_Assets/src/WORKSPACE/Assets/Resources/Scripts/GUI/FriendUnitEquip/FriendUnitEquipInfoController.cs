/*
 * Fills a detail panel for one piece of equipment on a unit: either a regular item taken from a
 * slot through setUserItem, or the unit's accessory through setUserAccessory. Each entry point
 * activates the panel, stores the unit and the chosen item in fields, and nulls the other kind of
 * item. It then fills the header widgets and rebuilds the option grid. The grid is cleared first,
 * which resets the shared row counter idx. Each row drawn takes the next idx for its vertical
 * position and name, so rows stack in the order they are drawn.
 */
using UnityEngine;
using System;
using A;
using Util;

public class FriendUnitEquipInfoController : MonoBehaviour {

	public GameObject EquipLayer;
	public UISprite EquipIconSprite;
	public UILabel EquipNameLabel;
	public UISlider RankSlider;
	public UILabel EquipLevelLabel;
	public UILabel EquipExpPercLabel;	
	public UISlider EquipExpSlider;
	public Table JobTypeTable;
	public UISprite JobTypeIconSprite;
	public UILabel JobTypeLabel;
	
	public UISprite OwnHeroSprite;	
	public UIGrid ItemOptionGrid;
	public GameObject ItemOptionPrefab;
	public GameObject AccOptionPrefab;
	
	/// <summary>
	/// Each entry point sets one of user_item and user_acc and nulls the other, so the fill methods
	/// read only the kind being shown.
	/// </summary>
	UserItem user_item;
	UnitInfo unit;
	/// <summary>
	/// Row counter for the option grid. clearGrid resets it to 0 and each row drawn advances it,
	/// setting that row's y offset and name.
	/// </summary>
	int idx;
	UserAccessory user_acc;
	// Use this for initialization
	void Start () {
	}	
	public void setUserItem(UnitInfo unit, int slot_idx){
		this.gameObject.SetActive(true);
		
		this.unit = unit;
		user_item = unit.GetUserItem(slot_idx);
		user_acc = null;
		
		EquipLayer.SetActive(true);		
		setEquipItemInfo();
		setOwnItems();
	}
	void setEquipItemInfo(){
		EquipIconSprite.spriteName = user_item.SPRITE_NAME;		
		EquipNameLabel.text = user_item.NAME;
		// Rank maps onto the slider over 7 steps: rank 7 fills it, and rank 3 gives about 0.43.
		RankSlider.sliderValue = ((float)user_item.RANK / 7f);
		EquipLevelLabel.text = user_item.LEVEL.ToString();
		EquipExpPercLabel.text = user_item.ITEM_EXP_PERC+ "%";
		// ITEM_EXP_PERC is a percentage, so 45 becomes 0.45 on the slider while the label shows
		// "45%".
		EquipExpSlider.sliderValue = ((float)user_item.ITEM_EXP_PERC / 100f);
		JobTypeTable.gameObject.SetActive(true);
		KR.B(JobTypeIconSprite, user_item.JOB_TYPE);
		JobTypeLabel.text =	KR.B(user_item.JOB_TYPE, user_item.SLOT);
		// Asks the table to lay out its children again after the icon and label above were
		// updated.
		JobTypeTable.repositionNow = true;
		
		OwnHeroSprite.spriteName = unit.SPRITE_NAME;	
		
		setItemOptions();
	}
	void setItemOptions(){
		clearGrid(ItemOptionGrid);
		
		// Base stats pass the value directly with a fixed label. A stat of zero or less draws no
		// row.
		drawStat1(user_item.STRENGTH,	MR.B("힘"));
		drawStat1(user_item.STAMINA,	MR.B("체력"));
		drawStat1(user_item.INTELLIGENCE,	MR.B("지능"));		
		drawStat1(user_item.AGILITY,	MR.B("민첩"));
		
		// Each remaining option is given as two lambdas on user_item: one reads the value and one
		// reads its label text.
		drawStat2(item=>item.S_HP, 	item=>item.NM_HP);
		drawStat2(item=>item.S_PATT, 	item=>item.NM_PATT);
		drawStat2(item=>item.S_MATT, 	item=>item.NM_MATT);		
		drawStat2(item=>item.S_PDEF, 	item=>item.NM_PDEF);		
		drawStat2(item=>item.S_MDEF, 	item=>item.NM_MDEF);
		drawStat2(item=>item.S_HEAL_POWER, 	item=>item.NM_HEAL_POWER);		
		drawStat2(item=>item.S_CRI_POWER, 	item=>item.NM_CRI_POWER);			
		drawStat2(item=>item.S_ATT_SPEED, 	item=>item.NM_ATT_SPEED);			
		drawStat2(item=>item.S_HITRATE_POWER, 	item=>item.NM_HITRATE_POWER);			
		drawStat2(item=>item.S_DODGE_POWER, 	item=>item.NM_DODGE_POWER);			
		drawStat2(item=>item.S_P_PENETRATION, 	item=>item.NM_P_PENETRATION);			
		drawStat2(item=>item.S_M_PENETRATION, 	item=>item.NM_M_PENETRATION);			
		drawStat2(item=>item.S_DAMAGE_REDUCE_POWER, 	item=>item.NM_DAMAGE_REDUCE_POWER);			
		drawStat2(item=>item.S_SKILL_ATTACK_SPEED, 	item=>item.NM_SKILL_ATTACK_SPEED);			
		drawStat2(item=>item.S_REGISTCC, 	item=>item.NM_REGISTCC);			
		drawStat2(item=>item.S_REGISTDISEASE, 	item=>item.NM_REGISTDISEASE);			
    	// Rows are placed by hand as they are drawn; the grid's own Reposition runs afterwards
    	// with a 0.2 delay through GameExtensions.InvokeDelayed.
    	GameExtensions.InvokeDelayed(this, ()=>ItemOptionGrid.Reposition(), .2f);
	}
	public void drawStat1(int stat, string label){
		if(stat > 0){
			GameObject item = (GameObject)Instantiate(ItemOptionPrefab);
			item.transform.FindChild("Label").GetComponent<UILabel>().text = label;
			item.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
			item.transform.parent = ItemOptionGrid.transform;
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows stack downward by whole cells, with z at -10. The third row (idx 2) sits at y =
			// -2 * cellHeight.
			item.transform.localPosition = new Vector3(0f, (0f - idx * ItemOptionGrid.cellHeight), -10f); 
			item.name = "STAT1_OPTION_" + ((idx < 0)? "0" + idx : idx + string.Empty);
    	    idx ++;
		}
	}
	public void drawStat2(Func<UserItem, int> t, Func<UserItem, string> t2){
		// The value delegate is evaluated here and again for the label text, so it must return the
		// same number both times.
		if(t(user_item) > 0){
			GameObject item = (GameObject)Instantiate(ItemOptionPrefab);
			item.transform.FindChild("Label").GetComponent<UILabel>().text = t2(user_item);
			item.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = t(user_item).ToString();
			item.transform.parent = ItemOptionGrid.transform;
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			item.transform.localPosition = new Vector3(0f, (0f - idx * ItemOptionGrid.cellHeight), -10f); 
			item.name = "STAT2_OPTION_" + ((idx < 0)? "0" + idx : idx + string.Empty);
    	    idx ++;
		}
	}
	void clearGrid(UIGrid grid){
		idx = 0;
    	GameExtensions.DestroyChildren(grid);
        // The grid's parent must carry a UIDraggablePanel. Its position is reset along with the
        // removal of the old rows.
        grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition(); 
	}	
	void setOwnItems(){
	}

	public void setUserAccessory(UnitInfo unit){
		this.gameObject.SetActive(true);
		
		this.unit = unit;
		// The accessory always comes from ITEM_5, whatever slot the caller has in mind.
		user_acc = unit.ITEM_5;
		user_item = null;
		
		EquipLayer.SetActive(true);		
		setEquipAccInfo();
	}
	void setEquipAccInfo(){
		EquipIconSprite.spriteName = user_acc.SPRITE_NAME;		
		EquipNameLabel.text = user_acc.NAME;
		RankSlider.sliderValue = ((float)user_acc.GRADE / 7f);
		EquipLevelLabel.text = user_acc.LEVEL.ToString();
		// Accessories show no experience: the label is emptied, the slider is set to 0, and the
		// job table is hidden.
		EquipExpPercLabel.text = string.Empty;
		EquipExpSlider.sliderValue = 0f;
		JobTypeTable.gameObject.SetActive(false);
		
		OwnHeroSprite.spriteName = unit.SPRITE_NAME;	
		
		setAccOptions();
	}
	void setAccOptions(){
		clearGrid(ItemOptionGrid);

		// An accessory gets a single row from AccOptionPrefab, whose one label carries STAT_VALUE.
		// Because the grid was just cleared, the row lands at idx 0.
		GameObject item = (GameObject)Instantiate(AccOptionPrefab);
		item.transform.FindChild("Label").GetComponent<UILabel>().text = user_acc.STAT_VALUE;
		item.transform.parent = ItemOptionGrid.transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		item.transform.localPosition = new Vector3(0f, (0f - idx * ItemOptionGrid.cellHeight), -10f); 
		item.name = "STAT1_OPTION_" + ((idx < 0)? "0" + idx : idx + string.Empty);
		
		idx ++;
	}
}
