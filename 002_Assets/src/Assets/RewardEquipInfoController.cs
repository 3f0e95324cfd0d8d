/*
 * Shows details for a reward that is either an item or an accessory: icon, name, a rank slider and
 * a grid of option rows. For items, drawStat1 and drawStat2 add one prefab row per positive stat.
 * For accessories, setAccOptions adds a single row. The idx field is the row counter shared by
 * these methods. It sets each row's vertical offset and name and is reset to 0 whenever the grid
 * is cleared.
 */
using UnityEngine;
using GameCore;
using Util;

public class RewardEquipInfoController : MonoBehaviour {
    public UISprite EquipIconSprite;
    public UILabel EquipNameLabel;
    public UISlider RankSlider;
    public UISprite JobTypeIconSprite;
    public UILabel JobTypeLabel;
    public UILabel AccLabel;

    public UIGrid ItemOptionGrid;

    public GameObject ItemOptionPrefab;
    public GameObject AccOptionPrefab;
    
    /// <summary>
    /// Index of the next option row. It is set back to 0 by clearOptions or clearGrid before each
    /// redraw.
    /// </summary>
    private int idx;

    /// <summary>
    /// Only the exact string "ITEM" shows an item. Every other type is looked up as an accessory.
    /// </summary>
    public void setReward(A.RewardInfo reward)
    {
        if (reward.REWARD_TYPE == "ITEM")
        {
            setItem(reward);
        }
        else
            setAccessory(reward);
    }

    public void setItem(A.RewardInfo reward)
    {
        Item item = MainDataManager.instance.getItem(reward.REWARD_VALUE);
        EquipIconSprite.spriteName = item.SPRITE_NAME;
        EquipNameLabel.text = item.NAME;
        // Rank is scaled over 7, so rank 3 gives about 0.43 and rank 7 fills the slider.
        RankSlider.sliderValue = item.RANK / 7.0f;
        JobTypeIconSprite.gameObject.SetActive(true);
        JobTypeLabel.gameObject.SetActive(true);
        AccLabel.gameObject.SetActive(false);
        A.KR.B(JobTypeIconSprite, item.JOB_TYPE);
        JobTypeLabel.text = A.KR.B(item.JOB_TYPE, item.SLOT);

        setItemOptions(item);
    }

    private void clearOptions(UIGrid grid)
    {
        idx = 0;
        GameExtensions.DestroyChildren(grid);
    }

    private void setItemOptions(Item item)
    {
        // Clearing first resets idx, so rows from an earlier reward are removed and numbering
        // restarts at 0. The call order below sets the row order.
        clearOptions(ItemOptionGrid);
        drawStat1(item.STRENGTH, Localizer.Translate("힘"));
        drawStat1(item.STAMINA, Localizer.Translate("체력"));
        drawStat1(item.INTELLIGENCE, Localizer.Translate("지능"));
        drawStat1(item.AGILITY, Localizer.Translate("민첩"));
        
        drawStat2(item.S_HP, item.NM_HP);
        drawStat2(item.S_PATT, item.NM_PATT);
        drawStat2(item.S_MATT, item.NM_MATT);
        drawStat2(item.S_PDEF, item.NM_PDEF);
        drawStat2(item.S_MDEF, item.NM_MDEF);
        drawStat2(item.S_HEAL_POWER, item.NM_HEAL_POWER);
        drawStat2(item.S_CRI_POWER, item.NM_CRI_POWER);
        drawStat2(item.S_ATT_SPEED, item.NM_ATT_SPEED);
        drawStat2(item.S_HITRATE_POWER, item.NM_HITRATE_POWER);
        drawStat2(item.S_DODGE_POWER, item.NM_DODGE_POWER);
        drawStat2(item.S_P_PENETRATION, item.NM_P_PENETRATION);
        drawStat2(item.S_M_PENETRATION, item.NM_M_PENETRATION);
        drawStat2(item.S_DAMAGE_REDUCE_POWER, item.NM_DAMAGE_REDUCE_POWER);
        drawStat2(item.S_SKILL_ATTACK_SPEED, item.NM_SKILL_ATTACK_SPEED);
        drawStat2(item.S_REGISTCC, item.NM_REGISTCC);
        drawStat2(item.S_REGISTDISEASE, item.NM_REGISTDISEASE);

        // Reposition runs 0.2 seconds later rather than right away, so the grid lays out the rows
        // after the frame that created them.
        GameExtensions.InvokeDelayed(this, () =>
                              {
            ItemOptionGrid.Reposition();
        }, 0.2f);
    }
    
    /// <summary>
    /// Only stats above 0 get a row, and idx advances only then, so skipped stats leave no gaps.
    /// With idx 2 and cellHeight 30, the row sits at y = -60, z = -10, and is named
    /// "STAT1_OPTION_2".
    /// </summary>
    public void drawStat1(int stat, string label)
    {
        if(stat>0){
            GameObject obj = (GameObject)Instantiate(ItemOptionPrefab);
            obj.transform.FindChild("Label").GetComponent<UILabel>().text = label;
            obj.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
            
            obj.transform.parent = ItemOptionGrid.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0 - (idx * ItemOptionGrid.cellHeight), -10);
            obj.name = "STAT1_OPTION_" + ((idx < 0) ? "0" + idx : "" + idx);
            
            idx ++;
        }
    }

    /// <summary>
    /// Same row layout as drawStat1, but the label text is the stat name passed in, used as given
    /// with no translation here.
    /// </summary>
    public void drawStat2(int stat, string stat_nm)
    {
        if(stat>0){
            GameObject obj = (GameObject)Instantiate(ItemOptionPrefab);
            obj.transform.FindChild("Label").GetComponent<UILabel>().text = stat_nm;
            obj.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
            
            obj.transform.parent = ItemOptionGrid.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0 - (idx * ItemOptionGrid.cellHeight), -10);
            obj.name = "STAT2_OPTION_" + ((idx < 0) ? "0" + idx : "" + idx);
            
            idx ++;
        }
    }

    /// <summary>
    /// Accessories hide the job icon and label and show AccLabel instead. GRADE is scaled over 7
    /// like an item's rank.
    /// </summary>
    public void setAccessory(A.RewardInfo reward)
    {
        A.BMB accessory = MainDataManager.instance.getAccessoryDB(reward.REWARD_VALUE);
		EquipNameLabel.text = accessory.NAME;
        RankSlider.sliderValue = accessory.GRADE / 7.0f;
        EquipIconSprite.spriteName = accessory.SPRITE_NAME;
        JobTypeIconSprite.gameObject.SetActive(false);
        JobTypeLabel.gameObject.SetActive(false);
        AccLabel.gameObject.SetActive(true);
        setAccOptions(accessory);
    }

    /// <summary>
    /// Because clearOptions sets idx to 0 just before, this single row always sits at y = 0 and is
    /// named "STAT1_OPTION_0".
    /// </summary>
    private void setAccOptions(A.BMB acc)
    {
        clearOptions(ItemOptionGrid);
		GameObject obj = (GameObject)Instantiate(AccOptionPrefab);
		obj.transform.FindChild("Label").GetComponent<UILabel>().text = acc.C;
		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3(0, 0 - (idx * ItemOptionGrid.cellHeight), -10);
        obj.name = "STAT1_OPTION_" + ((idx < 0) ? "0" + idx : "" + idx);

        idx++;
    }

    /// <summary>
    /// Does the same reset as clearOptions: idx goes back to 0 and the grid's children are
    /// destroyed.
    /// </summary>
    private void clearGrid(UIGrid grid)
    {
        idx = 0;
        GameExtensions.DestroyChildren(grid);
    }
}
