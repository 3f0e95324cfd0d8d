/*
 * Fills a popup showing where a recipe material comes from: its name, sprite and, for essences, a
 * description and a type label. It then hands the source type and index to DropLocCtrl. Closing
 * the popup refreshes the parent's EquipUpgradeController before hiding this object.
 */
using UnityEngine;
using GameCore;

public class RecipeDropLocationController : MonoBehaviour {
    public UILabel NameLabel;
    public UISprite MaterialSprite;
    public UILabel DescLabel;
    public UILabel TypeLabel;
    public DropLocationController DropLocCtrl;

    /// <summary>
    /// The parent transform must carry an EquipUpgradeController. Its setUpgradeItem runs before
    /// this object is deactivated.
    /// </summary>
    private void closePopup()
    {
        gameObject.transform.parent.GetComponent<EquipUpgradeController>().setUpgradeItem();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The three checks are independent and match SRC_TYPE exactly. A type matching none of them
    /// leaves the labels unchanged and DropLocCtrl is not called.
    /// </summary>
    public void setRecipeSrc(A.RecipeSource recipe_src)
    {
        if (recipe_src.SRC_TYPE == "ITEM")
        {
            Item item = MainDataManager.instance.getItem(recipe_src.SRC_IDX);
            NameLabel.text = item.NAME;
            MaterialSprite.spriteName = item.SPRITE_NAME;
            DescLabel.text = "";
            TypeLabel.text = "";
            DropLocCtrl.setData("ITEM", recipe_src.SRC_IDX);
        }

        if (recipe_src.SRC_TYPE == "ACCESSORY")
        {
            A.BMB accessory = MainDataManager.instance.getAccessoryDB(recipe_src.SRC_IDX);
            NameLabel.text = accessory.NAME;
            MaterialSprite.spriteName = accessory.SPRITE_NAME;
            DescLabel.text = "";
            TypeLabel.text = "";
            DropLocCtrl.setData("ACCESSORY", recipe_src.SRC_IDX);
        }

        if (recipe_src.SRC_TYPE == "ESSENCE")
        {
            A.VMB essence = MainDataManager.instance.getJobEssenceDB(recipe_src.SRC_IDX);
            NameLabel.text = essence.NAME;
            MaterialSprite.spriteName = essence.SPRITE_NAME;
            DescLabel.text = essence.DESCRIPTION;
            // TYPE 1 picks the first translated label, and any other value picks the second.
            TypeLabel.text = (essence.TYPE == 1) ? Localizer.Translate("장비제작재료") : Localizer.Translate("전직재료");
            DropLocCtrl.setData("ESSENCE", recipe_src.SRC_IDX);
        }
    }
}
