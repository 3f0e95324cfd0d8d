/*
 * Drives an upgrade screen for a single owned item or accessory. One of the two setUpgradeSrc
 * methods records the source and its owner, then loads its recipes. setRecipeList shows one or two
 * results and selects the first, and setUpgradeItem fills the material slots, result info, cost
 * and owned gold for the chosen recipe. UpgradeEquip checks materials and currency before playing
 * the effect and sending the recipe with cbDoRecipe as callback. On success that callback may
 * re-equip the result on the former owner, then refreshes any open team or inventory views.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class EquipUpgradeController : MonoBehaviour
{
    //Inspector
    public UISprite UpSrcEquipSprite;
    public UISlider UpSrcRankSlider;
    public UIGrid MaterialGrid;
    public UIGrid ResultGrid;
    public RecipeMiniInfoController Result1Controller;
    public RecipeMiniInfoController Result2Controller;
    public GameObject Arrow1Layer;
    public GameObject Arrow2Layer;
    public RecipeMaterialController Material1Controller;
    public RecipeMaterialController Material2Controller;
    public UILabel OwnGoldLabel;
    public UILabel CostLabel;
    public ItemDetailInfoController ItemInfoController;
    public GameObject RecipeSrcDropLayer;
    public DropLocationController DropController;
    /// <summary>
    /// Index into recipe_list of the chosen recipe (0 or 1); every recipe lookup below reads it, so
    /// it must stay below recipe_list.Count.
    /// </summary>
    private int selected_idx = 0;

    private System.Collections.Generic.List<A.RecipeInfo> recipe_list;
    /// <summary>
    /// Exactly one of user_item and user_acc is non-null after a setUpgradeSrc call; the other is
    /// cleared so setUpgradeItem compares sources against the right one.
    /// </summary>
    private UserItem user_item = null;
    private A.UserAccessory user_acc = null;

    /// <summary>
    /// Slot to re-equip the result into: the item's own SLOT, or UnitInfo.SLOT_ACCESSORY for
    /// accessories.
    /// </summary>
    private int slot_idx;
    /// <summary>
    /// Unit that wore the source, or 0 when it was not equipped; cbDoRecipe uses it to decide on
    /// re-equipping.
    /// </summary>
    private long owner_unit_seq;

    /// <summary>
    /// Kept in a field because the effect is created in showItemInvenAlert but ended (and on
    /// failure destroyed) later in cbDoRecipe.
    /// </summary>
    private GameObject Effect;

    void Start()
    {
        // Keeps the owned-gold label current whenever gold changes elsewhere, not only when a
        // recipe is selected.
        MainDataManager.instance.addEventListener(MainDataManager.EventType.GOLD_CHAGE, this.gameObject, setGoldLabel);
    }

    public void setUpgradeSrcItem(UserItem user_item)
    {
        this.user_item = user_item;
        this.user_acc = null;
        this.slot_idx = user_item.SLOT;

        this.UpSrcEquipSprite.spriteName = user_item.SPRITE_NAME;
        // Rank is mapped onto the 0–1 slider by dividing by 7, e.g. rank 3 gives about 0.43 and
        // rank 7 fills it.
        this.UpSrcRankSlider.sliderValue = user_item.RANK / 7f;
        MainDataManager.GetBattleManager().B("ITEM", user_item.ITEM_IDX, user_item.USER_ITEM_SEQ);
        this.owner_unit_seq = 0;
        if (user_item.EQUIPED == true)
        {
            this.owner_unit_seq = user_item.OWNER_UNIT_SEQ;
        }

        // Reset before loading so a previous source's second-recipe choice cannot index past a
        // shorter new list.
        this.selected_idx = 0;
        this.recipe_list = MainDataManager.GetStageManager().B("ITEM", user_item.ITEM_IDX);
        this.setRecipeList();
    }

    public void setUpgradeSrcAccessory(A.UserAccessory user_acc)
    {
        this.user_item = null;
        this.user_acc = user_acc;
        this.slot_idx = UnitInfo.SLOT_ACCESSORY;

        this.UpSrcEquipSprite.spriteName = user_acc.SPRITE_NAME;
        this.UpSrcRankSlider.sliderValue = user_acc.GRADE / 7f;
        MainDataManager.GetBattleManager().B("ACCESSORY", user_acc.ACCESSORY_IDX, user_acc.USER_ACCESSORY_SEQ);
        this.selected_idx = 0;
        this.recipe_list = MainDataManager.GetStageManager().B("ACCESSORY", user_acc.ACCESSORY_IDX);
        this.owner_unit_seq = 0;
        if (user_acc.EQUIPED == true)
        {
            this.owner_unit_seq = user_acc.OWNER_UNIT_SEQ;
        }
        this.setRecipeList();
    }

    /// <summary>
    /// Only lists of one or two recipes get result slots and an arrow layout; both result
    /// controllers are hidden first so a slot from the previous source never lingers. Expects at
    /// least one recipe, because selectRecipe1 reads index 0.
    /// </summary>
    private void setRecipeList()
    {
        this.Arrow1Layer.SetActive(recipe_list.Count == 1);
        this.Arrow2Layer.SetActive(recipe_list.Count == 2);
        this.Result1Controller.gameObject.SetActive(false);
        this.Result2Controller.gameObject.SetActive(false);

        if (recipe_list.Count == 1)
        {
            this.Result1Controller.setRecipe(recipe_list[0]);
            // Checking the first result keeps the toggle state in step with selectRecipe1 below.
            this.Result1Controller.GetComponent<UICheckbox>().isChecked = true;
            this.Result1Controller.gameObject.SetActive(true);
        }
        else if (recipe_list.Count == 2)
        {
            this.Result1Controller.setRecipe(recipe_list[0]);
            this.Result2Controller.setRecipe(recipe_list[1]);
            this.Result1Controller.GetComponent<UICheckbox>().isChecked = true;
            this.Result1Controller.gameObject.SetActive(true);
            this.Result2Controller.gameObject.SetActive(true);
        }

        // Regrid after toggling visibility so one result sits alone rather than leaving a gap.
        this.ResultGrid.Reposition();

        this.selectRecipe1();
    }

    public void selectRecipe1()
    {
        this.selected_idx = 0;
        this.setUpgradeItem();
    }

    public void selectRecipe2()
    {
        this.selected_idx = 1;
        this.setUpgradeItem();
    }

    /// <summary>
    /// Branches on the recipe's type: ITEM results compare sources with user_item, ACCESSORY
    /// results with user_acc, so the type must match the kind of source set last.
    /// </summary>
    public void setUpgradeItem()
    {
        A.RecipeInfo recipe = this.recipe_list[this.selected_idx];
        string recipe_type = recipe.RECIPE_TYPE;
        int result_idx = recipe.RESULT_IDX;

        if (recipe_type == "ITEM")
        {
            Item result_item = MainDataManager.instance.getItem(result_idx);

            // The second argument is true only when this material is the very item being upgraded
            // (same type and index), letting the material controller treat it differently.
            this.Material1Controller.makeMaterial(recipe.Source1, recipe.Source1 != null && recipe.Source1.SRC_TYPE == "ITEM" && recipe.Source1.SRC_IDX == this.user_item.ITEM_IDX);
            this.Material2Controller.makeMaterial(recipe.Source2, recipe.Source2 != null && recipe.Source2.SRC_TYPE == "ITEM" && recipe.Source2.SRC_IDX == this.user_item.ITEM_IDX);
            this.MaterialGrid.Reposition();
            this.ItemInfoController.setItemInfo(result_item);
        }

        if (recipe_type == "ACCESSORY")
        {
            A.BMB result_acc = MainDataManager.instance.getAccessoryDB(result_idx);

            this.Material1Controller.makeMaterial(recipe.Source1, recipe.Source1 != null && recipe.Source1.SRC_TYPE == "ACCESSORY" && recipe.Source1.SRC_IDX == this.user_acc.ACCESSORY_IDX);
            this.Material2Controller.makeMaterial(recipe.Source2, recipe.Source2 != null && recipe.Source2.SRC_TYPE == "ACCESSORY" && recipe.Source2.SRC_IDX == this.user_acc.ACCESSORY_IDX);
            this.MaterialGrid.Reposition();
            this.ItemInfoController.setAccessoryInfo(result_acc);
        }

        // Selects the first material tab and shows its drop locations, so the tab and drop list
        // agree after every recipe switch.
        this.Material1Controller.GetComponent<UICheckbox>().isChecked = true;
        this.setMaterialDropList(1);

        this.setGoldLabel();

        // Formats with thousands separators, e.g. 1234567 becomes "1,234,567".
        this.CostLabel.text = string.Format("{0:#,0}", recipe.COST);
    }

    void setGoldLabel(){
        A.UserInfo system_data = MainDataManager.instance.getUserInfo();
        this.OwnGoldLabel.text = string.Format("{0:#,0}", system_data.GOLD);
    }

    public void showMaterial1()
    {
        this.setMaterialDropList(1);
    }

    public void showMaterial2()
    {
        this.setMaterialDropList(2);
    }

    /// <summary>
    /// material_idx 1 picks Source1 and any other value picks Source2; the chosen source's type and
    /// index are handed to the drop controller.
    /// </summary>
    public void setMaterialDropList(int material_idx)
    {
        A.RecipeInfo recipe = this.recipe_list[this.selected_idx];
        string recipe_type = (material_idx == 1 ? recipe.Source1 : recipe.Source2).SRC_TYPE;
        int src_idx = (material_idx == 1 ? recipe.Source1 : recipe.Source2).SRC_IDX;

        this.DropController.setData(recipe_type, src_idx);
    }

    public void closeLayer()
    {
        // Only hides the layer; recipe_list and the source fields stay as they were until the next
        // setUpgradeSrc call.
        this.gameObject.SetActive(false);
    }

    public void UpgradeEquip()
    {
        A.RecipeInfo selectedRecipe = recipe_list[selected_idx];
        bool canMakeMaterial1 = Material1Controller.isCompleted();
        // Material 2 is only checked when material 1 is complete, so a single toast covers either
        // shortfall.
        bool canMakeMaterial2 = canMakeMaterial1 && Material2Controller.isCompleted();
        if (canMakeMaterial1 == false || canMakeMaterial2 == false)
        {
            MainViewController.ToastAlert(Localizer.Translate("장비 조합 재료가 부족합니다."));
            return;
        }

        A.UserInfo system_data = MainDataManager.instance.getUserInfo();
        // Each of the four known cost types is checked against its own balance; a COST_TYPE
        // matching none of them passes with no balance check.
        if (selectedRecipe.COST_TYPE == "GOLD")
        {
            if (system_data.GOLD < selectedRecipe.COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("장비 조합 비용이 부족합니다."));
                return;
            }
        }

        if (selectedRecipe.COST_TYPE == "GEM")
        {
            if (system_data.GEM < selectedRecipe.COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("장비 조합 비용이 부족합니다."));
                return;
            }
        }

        if (selectedRecipe.COST_TYPE == "BADGE")
        {
            if (system_data.BADGE < selectedRecipe.COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("장비 조합 비용이 부족합니다."));
                return;
            }
        }

        if (selectedRecipe.COST_TYPE == "A_BADGE")
        {
            if (system_data.A_BADGE < selectedRecipe.COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("장비 조합 비용이 부족합니다."));
                return;
            }
        }

        int item_inven_count = MainDataManager.instance.getInvenMax();

        // When ITEM_COUNT is at least the limit (e.g. 100 with a max of 100, since 100 > 99)
        // showItemInvenAlert runs at once; otherwise the check popup is shown and only its first
        // callback runs it, the second doing nothing.
        if (system_data.ITEM_COUNT > item_inven_count - 1)
        {
            this.showItemInvenAlert();
        }
        else
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(delegate ()
            {
                this.showItemInvenAlert();
            },
            delegate ()
            {
            });
        }
    }

    /// <summary>
    /// Creates the upgrade effect from Resources under this layer at local z -10000 with unit
    /// scale, hands it the recipe by message, plays its animation, then sends the recipe index with
    /// cbDoRecipe as the callback.
    /// </summary>
    private void showItemInvenAlert()
    {
        A.RecipeInfo recipe = this.recipe_list[this.selected_idx];

        Effect = (GameObject)Instantiate(Resources.Load("Popup/Popup_EquipUpgradeEff", typeof(GameObject)));
        Effect.transform.parent = this.gameObject.transform;
        Effect.transform.localPosition = new Vector3(0f, 0f, -10000f);
        Effect.transform.localScale = new Vector3(1f, 1f, 1f);

        Effect.SendMessage("setRecipe", recipe);

        Effect.GetComponent<Animation>().Play();

        MainDataManager.GetBattleManager().B(recipe.RECIPE_IDX, true, cbDoRecipe);
    }

    private void cbDoRecipe(A.VLB ret)
    {
        // On success the effect is told to finish and INVEN_CHAGE is broadcast before any
        // re-equip, so inventory listeners see the new result first.
        if (ret.RESULT == true)
        {
            Effect.SendMessage("setRecipeEnd");

            MainDataManager.instance.sendEvent(MainDataManager.EventType.INVEN_CHAGE);

            // The returned string decides which branch runs; a value that is neither "ITEM" nor
            // "ACCESSORY" skips both with only the event already sent.
            string recipeType = MainDataManager.GetBattleManager().gks();

            if (recipeType == "ITEM")
            {
                long result_equip_seq = MainDataManager.GetBattleManager().glt();
                long sel_unit_seq = owner_unit_seq;
                GameLog.Trace("RESULT_EQUIP_SEQ : " + result_equip_seq);
                GameLog.Trace("sel_unit_seq : " + sel_unit_seq);
                UserItem result_item = MainDataManager.instance.getUserItem(result_equip_seq);

                UnitInfo cur_unit_info = MainDataManager.instance.getUnitInfo(sel_unit_seq);
                // Re-equips only when the former owner is found and its RANK is at least the
                // result's RANK, e.g. a rank 4 result goes back on a rank 5 unit but not on a rank
                // 3 one.
                if (cur_unit_info != null && result_item.RANK <= cur_unit_info.RANK)
                {
                    // The screen refresh waits for this call's callback so the views read the item
                    // after it is equipped.
                    MainDataManager.GetBattleManager().B(result_equip_seq, sel_unit_seq, slot_idx,
                        delegate (A.VLB ret1)
                        {
                            // GameObject.Find returns only active objects, so each view is
                            // refreshed only while its screen is open.
                            if (UnityEngine.GameObject.Find("04_Team") != null)
                            {
                                A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
                                A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
                            }
                            if (GameObject.Find("06_01_Inventory") != null)
                            {
                                // Fetched again inside the callback so the inventory panel shows
                                // the item's state after equipping.
                                result_item = MainDataManager.instance.getUserItem(result_equip_seq);
                                A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserItem", result_item);
                            }
                            if (GameObject.Find("06_New_Inventory") != null)
                            {
                                result_item = MainDataManager.instance.getUserItem(result_equip_seq);
                                A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserItem", result_item);
                            }
                        }
                    );
                }
                else
                {
                    // Same refreshes as the re-equip branch, run at once because nothing else has
                    // to finish first.
                    if (UnityEngine.GameObject.Find("04_Team") != null)
                    {
                        A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
                        A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
                    }
                    if (GameObject.Find("06_01_Inventory") != null)
                    {
                        A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserItem", result_item);
                    }
                    if (GameObject.Find("06_New_Inventory") != null)
                    {
                        result_item = MainDataManager.instance.getUserItem(result_equip_seq);
                        A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserItem", result_item);
                    }
                }
            }

            if (recipeType == "ACCESSORY")
            {
                long result_equip_seq = MainDataManager.GetBattleManager().glt();
                long sel_unit_seq = owner_unit_seq;
                A.UserAccessory result_acc = MainDataManager.instance.getUserAccessoryBySeq(result_equip_seq);

                UnitInfo cur_unit_info = MainDataManager.instance.getUnitInfo(sel_unit_seq);
                // Accessories compare GRADE, not RANK, with the unit's RANK, and always go back
                // into UnitInfo.SLOT_ACCESSORY.
                if (cur_unit_info != null && result_acc.GRADE <= cur_unit_info.RANK)
                {
                    MainDataManager.GetBattleManager().C(result_equip_seq, sel_unit_seq, UnitInfo.SLOT_ACCESSORY,
                        delegate (A.VLB ret1)
                        {
                            if (UnityEngine.GameObject.Find("04_Team") != null)
                            {
                                A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
                                A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
                            }
                            if (GameObject.Find("06_01_Inventory") != null)
                            {
                                result_acc = MainDataManager.instance.getUserAccessoryBySeq(result_equip_seq);
                                A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserAccessory", result_acc);
                            }
                            if (GameObject.Find("06_New_Inventory") != null)
                            {
                                result_acc = MainDataManager.instance.getUserAccessoryBySeq(result_equip_seq);
                                A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserAccessory", result_acc);
                            }
                        }
                    );
                }
                else
                {
                    if (UnityEngine.GameObject.Find("04_Team") != null)
                    {
                        A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
                        A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
                    }
                    if (GameObject.Find("06_01_Inventory") != null)
                    {
                        A.RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserAccessory", result_acc);
                    }
                    if (GameObject.Find("06_New_Inventory") != null)
                    {
                        result_acc = MainDataManager.instance.getUserAccessoryBySeq(result_equip_seq);
                        A.RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserAccessory", result_acc);
                    }
                }
            }
        }
        else
        {
            // On failure the effect is ended and destroyed here, so it does not stay on screen
            // behind the toast.
            Effect.SendMessage("setRecipeEnd");
            Destroy(Effect);
            MainViewController.ToastAlert(Localizer.Translate("장비 제작 중 오류가 발생했습니다."));
        }
    }

    /// <summary>
    /// Opens the drop-location layer for one recipe source and passes that source on to its
    /// controller.
    /// </summary>
    public void showDropLocation(A.RecipeSource recipe_src)
    {
        this.RecipeSrcDropLayer.SetActive(true);
        this.RecipeSrcDropLayer.GetComponent<RecipeDropLocationController>().setRecipeSrc(recipe_src);
    }
}
