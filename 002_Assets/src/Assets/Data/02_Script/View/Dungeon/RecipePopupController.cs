/*
 * Fills the header of the recipe popup for the result equipment (icon, name, rank bar, job or
 * accessory type, and a list of stat rows). It then hands the same equipment to
 * recipeCombineController through setStartRecipeInfo, which draws the recipe tree. The owned gold
 * label is refreshed on every enable and through the callback passed in Start. Stat rows are built
 * from prefabs into ItemOptionGrid, with idx as the shared row counter that clearOptions resets
 * before each list.
 */
using UnityEngine;

public class RecipePopupController : MonoBehaviour
{
    public UISprite EquipIconSprite;
    public UILabel EquipNameLabel;
    public UISlider RankSlider;

    public GameObject AccessoryTypeLayer;
    public UISprite JobTypeIconSprite;
    public UILabel JobTypeLabel;

    public UIGrid ItemOptionGrid;
    public GameObject ItemOptionPrefab;
    public GameObject AccOptionPrefab;

    public UILabel OwnGoldLabel;

    /// <summary>
    /// Row counter for the option list: reset by clearOptions and raised once per added row, it
    /// sets each row's position and name.
    /// </summary>
    int idx;

    public RecipeCombineController recipeCombineController;

    private void Start()
    {
        // Passes setGoldLabel, this object and the key A.MEB.WBB.B to the equip manager's B.
        MainDataManager.GetEquipCharManager().B(A.MEB.WBB.B, this.gameObject, setGoldLabel);
    }

    void OnEnable()
    {
        setGoldLabel();

    }
    private void setGoldLabel()
    {
        A.UserInfo p = MainDataManager.getUserData().getUserInfo();
        // Thousands separator without decimals, e.g. 1500000 gives "1,500,000".
        OwnGoldLabel.text = string.Format("{0:#,0}", p.GOLD);
    }

    public void setRecipe(A.RecipeInfo recipe)
    {
        // Unlike setUpgradeRecipe, this first calls the battle manager's B with an empty string
        // and two zeros.
        MainDataManager.GetBattleManager().B(string.Empty, 0, 0);
        // Types other than ITEM and ACCESSORY leave the popup unchanged.
        if (recipe.RECIPE_TYPE == "ITEM")
        {
            setItemRecipe(recipe);
        }
        if (recipe.RECIPE_TYPE == "ACCESSORY")
        {
            A.BMB acc = MainDataManager.getTableData().getAcc(recipe.RESULT_IDX);
            setAccessory(acc);
        }
    }

    public void setUpgradeRecipe(A.RecipeInfo recipe, long equip_seq)
    {

        // Same dispatch as setRecipe, but without its battle-manager call.
        if (recipe.RECIPE_TYPE == "ITEM")
        {
            setItemRecipe(recipe);
        }
        if (recipe.RECIPE_TYPE == "ACCESSORY")
        {
            A.BMB acc = MainDataManager.getTableData().getAcc(recipe.RESULT_IDX);
            setAccessory(acc);
        }
    }

    private void setItemRecipe(A.RecipeInfo recipe)
    {

        Item item = MainDataManager.getTableData().getItem(recipe.RESULT_IDX);
        setItem(item);
    }

    private void setJobTable(Item item)
    {
        // Items show the job icon and label and hide the accessory type layer; setAccessory does
        // the reverse.
        AccessoryTypeLayer.SetActive(false);
        JobTypeIconSprite.gameObject.SetActive(true);
        JobTypeLabel.gameObject.SetActive(true);

        A.KR.B(JobTypeIconSprite, item.JOB_TYPE);
        JobTypeLabel.text = A.KR.B(item.JOB_TYPE, item.SLOT);
    }

    private void setItem(Item item)
    {
        EquipIconSprite.spriteName = item.B;
        EquipNameLabel.text = item.NAME;
        RankSlider.sliderValue = item.RANK / 7f;

        setJobTable(item);
        setItemOptions(item);
        // Runs after the header and options are drawn, so the combine view starts at depth 0 from
        // this item's own entry.
        recipeCombineController.setStartRecipeInfo("ITEM", item.ITEM_IDX);
    }

    private void setAccessory(A.BMB acc)
    {
        EquipIconSprite.spriteName = acc.D;
        EquipNameLabel.text = acc.NAME;
        RankSlider.sliderValue = acc.GRADE / 7f;

        AccessoryTypeLayer.SetActive(true);
        JobTypeIconSprite.gameObject.SetActive(false);
        JobTypeLabel.gameObject.SetActive(false);

        setAccOptions(acc);
        recipeCombineController.setStartRecipeInfo("ACCESSORY", acc.ACCESSORY_IDX);
    }

    private void setAccOptions(A.BMB acc)
    {
        clearOptions(ItemOptionGrid);
        // Accessories get a single row holding acc.C, placed at the grid's origin.
        GameObject go = (GameObject)Instantiate(AccOptionPrefab);
        go.transform.FindChild("Label").GetComponent<UILabel>().text = acc.C;
        go.transform.parent = ItemOptionGrid.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = new Vector3(0f, 0f, -10f);
        go.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
        idx++;

        ItemOptionGrid.Reposition();
        UIUtils.changeRecursivelyLayer(ItemOptionGrid);
    }
    private void setItemOptions(Item item)
    {
        clearOptions(ItemOptionGrid);
        // The four base stats use fixed labels, and the rest use the name carried in each item's
        // NM_ field; only values above 0 get a row.
        drawStat1(item.STRENGTH, A.MR.B("힘"));
        drawStat1(item.STAMINA, A.MR.B("체력"));
        drawStat1(item.INTELLIGENCE, A.MR.B("지능"));
        drawStat1(item.AGILITY, A.MR.B("민첩"));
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

        ItemOptionGrid.Reposition();
        UIUtils.changeRecursivelyLayer(ItemOptionGrid);
    }

    public void drawStat1(int stat, string label)
    {
        if (stat > 0)
        {
            GameObject go = (GameObject)Instantiate(ItemOptionPrefab);
            go.transform.FindChild("Label").GetComponent<UILabel>().text = label;
            go.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
            go.transform.parent = ItemOptionGrid.transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            // Rows stack downward: with a cellHeight of 30, the third row (idx 2) lands at y -60
            // and z -10.
            go.transform.localPosition = new Vector3(0f, 0f - idx * ItemOptionGrid.cellHeight, -10f);
            go.name = "STAT1_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
            idx++;
        }
    }

    public void drawStat2(int stat, string stat_nm)
    {
        if (stat > 0)
        {
            GameObject go = (GameObject)Instantiate(ItemOptionPrefab);
            go.transform.FindChild("Label").GetComponent<UILabel>().text = stat_nm;
            go.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
            go.transform.parent = ItemOptionGrid.transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = new Vector3(0f, 0f - idx * ItemOptionGrid.cellHeight, -10f);
            // Same as drawStat1 except for the row name prefix.
            go.name = "STAT2_OPTION_" + (idx < 0 ? "0" + idx : "" + idx);
            idx++;
        }
    }

    private void clearOptions(UIGrid grid)
    {
        // The counter returns to 0 before DestroyChildren runs on the grid, so new rows start
        // again at the top.
        idx = 0;
        ZH.NGUITools.DestroyChildren(grid);
    }

    private void closePopup()
    {
        // Calls the battle manager's B with a null recipe before hiding the popup.
        MainDataManager.GetBattleManager().B((A.RecipeInfo)null);
        this.gameObject.SetActive(false);
    }
}
