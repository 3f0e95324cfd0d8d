/*
 * Shows one recipe source (item, accessory or essence) with its icon, name and rank bar, and
 * tracks whether enough of it is available. One of setItem, setAccessory or setEssence must run
 * before setCount, because setCount picks its lookup from the index stored by that call and the
 * zeroed other two. setCount then sets the check flag that checkCondition reports to the combine
 * controller.
 */
using UnityEngine;

public class RecipeMiniInfoController : MonoBehaviour
{
    public UISprite EquipIconSprite;
    public UISlider RankSlider;
    public UILabel NameLabel;
    public UILabel CountLabel;

    private int item_idx;
    private int essence_idx;
    private int acc_idx;
    /// <summary>
    /// Set only by setCount, and it stays false when the slot has no CountLabel.
    /// </summary>
    private bool check;

    public void setRecipe(A.RecipeInfo recipe)
    {
        // Types other than ITEM and ACCESSORY change nothing.
        if (recipe.RECIPE_TYPE == "ITEM")
        {
            setItem(recipe.RESULT_IDX);
        }
        else if (recipe.RECIPE_TYPE == "ACCESSORY")
        {
            setAccessory(recipe.RESULT_IDX);
        }
    }

    public void setAccessory(int idx)
    {
        acc_idx = idx;
        item_idx = 0;
        essence_idx = 0;

        A.BMB e = MainDataManager.GetStageManager().ghg(idx);

        EquipIconSprite.spriteName = e.SPRITE_NAME;

        if (RankSlider != null)
        {
            // The grade is divided by 7 to fill the bar: grade 3 gives about 0.43, and grade 7
            // gives a full bar.
            RankSlider.sliderValue = e.GRADE / 7f;
        }
        if (NameLabel != null)
        {
            NameLabel.text = e.NAME;
        }
    }
    public void setItem(int idx)
    {
        item_idx = idx;
        essence_idx = 0;
        acc_idx = 0;

        Item e = MainDataManager.GetStageManager().ghb(idx);

        EquipIconSprite.spriteName = e.SPRITE_NAME;

        if (RankSlider != null)
        {
            RankSlider.sliderValue = e.RANK / 7f;
        }
        if (NameLabel != null)
        {
            NameLabel.text = e.NAME;
        }
    }
    public void setEssence(int idx)
    {
        item_idx = 0;
        essence_idx = idx;
        acc_idx = 0;

        A.VMB e = MainDataManager.GetStageManager().ghi(idx);

        EquipIconSprite.spriteName = "Essence_" + e.ICON;

        if (RankSlider != null)
        {
            RankSlider.sliderValue = e.RANK / 7f;
        }
        if (NameLabel != null)
        {
            NameLabel.text = e.NAME;
        }
    }
    public void setCount(int cnt)
    {
        // Cleared first. With no CountLabel it stays false, and with no stored index isCreatable
        // stays 0, so the slot passes only when cnt is 0 or less.
        check = false;
        if (CountLabel != null)
        {
            int own = 0;
            int isCreatable = 0;
            int diff = 0;

            if (item_idx > 0)
            {
                own = MainDataManager.GetBattleManager().gkw(item_idx);
                isCreatable = MainDataManager.GetBattleManager().C(item_idx);
                // diff is the owned amount beyond isCreatable.
                diff = own - isCreatable;
            }
            if (acc_idx > 0)
            {
                own = MainDataManager.GetBattleManager().D(acc_idx);
                isCreatable = MainDataManager.GetBattleManager().E(acc_idx);

                diff = own - isCreatable;
            }
            if (essence_idx > 0)
            {
                isCreatable = MainDataManager.GetEquipCharManager().gox(essence_idx);
                // Essences never show a surplus.
                diff = 0;
            }

            // Example: isCreatable 2, own 5 and cnt 3 give "2[FF0000](+3)[-]/3", with the surplus
            // in red NGUI markup, and check stays false because 2 is below 3.
            if (diff > 0)
            {
                CountLabel.text = isCreatable + "[FF0000](+" + diff + ")[-]/" + cnt;
            }
            else
            {
                CountLabel.text = isCreatable + "/" + cnt;
            }
            if(isCreatable >= cnt)
            {
                check = true;
            }
        }
    }

    public bool checkCondition()
    {
        // A hidden slot never blocks the combine.
        if (!this.gameObject.activeSelf)
        {
            return true;
        }
        return check;
    }

    private void selectItem()
    {

    }
}
