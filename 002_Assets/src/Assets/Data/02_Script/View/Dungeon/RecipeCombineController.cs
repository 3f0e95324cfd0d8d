/*
 * Drives a recipe tree view for crafting: it shows one recipe's result and up to four source
 * slots, can drill into a source (setNext1–4) or jump back along the step trail (setStep0–4,
 * closeRecipe), and runs the combine request. setStartRecipeInfo must be called first, because it
 * fixes the root recipe and resets the depth. Every later move goes through setRecipeInfo, which
 * picks the recipe view or, when no recipe exists, a drop-location view. Shared state is step_idx,
 * the StepRecipe history filled by setFocus, the current recipe and src_cnt. doRecipe checks the
 * cost and the inventory, then showItemInvenAlert plays the effect and sends the request whose
 * reply lands in cbDoRecipe.
 */
using UnityEngine;

public class RecipeCombineController : MonoBehaviour
{
    public GameObject MainItemLayer;
    public UIGrid SrcGrid;
    public GameObject Src1ItemLayer;
    public GameObject Src2ItemLayer;
    public GameObject Src3ItemLayer;
    public GameObject Src4ItemLayer;

    public GameObject Node1Layer;
    public GameObject Node2Layer;
    public GameObject Node3Layer;
    public GameObject Node4Layer;

    /// <summary>
    /// One layer per depth of the trail, indexed like step_idx; setStep leaves layers below the
    /// current depth unfocused and hides the deeper ones.
    /// </summary>
    public GameObject[] StepLayers;
    public GameObject RecipeLayer;
    public GameObject DropLayer;

    public GameObject CombineBtnLayer;

    /// <summary>
    /// Current depth in the recipe tree: 0 is the recipe given to setStartRecipeInfo, and setNext
    /// adds one per drill-down.
    /// </summary>
    private int step_idx;
    /// <summary>
    /// Recipe shown at each depth, written by setFocus so setStep(int) can reload an earlier step;
    /// a depth that shows a plain material holds null.
    /// </summary>
    private A.RecipeInfo[] StepRecipe = new A.RecipeInfo[6];
    /// <summary>
    /// Root recipe; showItemInvenAlert compares the current recipe against it to choose the
    /// request's second argument.
    /// </summary>
    private A.RecipeInfo startRecipe;
    /// <summary>
    /// Number of non-empty source slots in the current recipe, counted by setRecipeSrc and used to
    /// pick which Node layer is shown.
    /// </summary>
    private int src_cnt = 0;

    public UISprite CostTypeSprite;
    public UILabel CostLabel;

    /// <summary>
    /// Recipe currently on screen; the cost checks, setNext1–4 and the combine request all read it.
    /// </summary>
    private A.RecipeInfo recipe;

    /// <summary>
    /// Effect popup created by showItemInvenAlert and finished or destroyed in cbDoRecipe.
    /// </summary>
    private GameObject Effect;

    public void setStartRecipeInfo(string type, int idx)
    {
        // Keeps the root recipe and resets to depth 0 before drawing, so a new start discards the
        // old trail.
        startRecipe = MainDataManager.getTableData().getRecipe(type, idx);
        step_idx = 0;
        setRecipeInfo(type, idx);
    }
    public void setRecipeInfo(string type, int idx)
    {
        // This local shadows the field, which only setRecipe assigns. A missing recipe means the
        // entry is a base material, and setItem shows its drop locations instead.
        A.RecipeInfo recipe = MainDataManager.getTableData().getRecipe(type, idx);
        if (recipe != null)
        {
            setRecipe(recipe);
        }
        else
        {
            setItem(type, idx);
        }
    }

    private void setRecipe(A.RecipeInfo recipe)
    {
        // setStep runs after this.recipe is set and uses its argument to fill the trail icon.
        RecipeLayer.SetActive(true);
        DropLayer.SetActive(false);
        this.recipe = recipe;
        setStep(recipe);

        // All connector layers are hidden first; the switch below turns on exactly one, or none
        // when src_cnt is 0.
        Node1Layer.SetActive(false);
        Node2Layer.SetActive(false);
        Node3Layer.SetActive(false);
        Node4Layer.SetActive(false);

        // Any type other than ITEM or ACCESSORY is sent as an essence.
        if (recipe.RECIPE_TYPE == "ITEM")
        {
            MainItemLayer.SendMessage("setItem", recipe.RESULT_IDX);
        }
        else if (recipe.RECIPE_TYPE == "ACCESSORY")
        {
            MainItemLayer.SendMessage("setAccessory", recipe.RESULT_IDX);
        }
        else
        {
            MainItemLayer.SendMessage("setEssence", recipe.RESULT_IDX);
        }

        // Reset before the four calls because each non-empty slot adds one; for example, slots
        // ITEM, ESSENCE, NONE and empty give src_cnt 2 and Node2Layer.
        src_cnt = 0;

        setRecipeSrc(recipe.SRC_1_TYPE, recipe.SRC_1_IDX, recipe.SRC_1_CNT, Src1ItemLayer);
        setRecipeSrc(recipe.SRC_2_TYPE, recipe.SRC_2_IDX, recipe.SRC_2_CNT, Src2ItemLayer);
        setRecipeSrc(recipe.SRC_3_TYPE, recipe.SRC_3_IDX, recipe.SRC_3_CNT, Src3ItemLayer);
        setRecipeSrc(recipe.SRC_4_TYPE, recipe.SRC_4_IDX, recipe.SRC_4_CNT, Src4ItemLayer);

        switch (src_cnt)
        {
            case 1: Node1Layer.SetActive(true); break;
            case 2: Node2Layer.SetActive(true); break;
            case 3: Node3Layer.SetActive(true); break;
            case 4: Node4Layer.SetActive(true); break;
        }

        // Re-lays out the source grid after the slots' visibility has changed.
        SrcGrid.Reposition();

        // Must run last, because it reads this.recipe and the check flag that each slot's setCount
        // has just set.
        checkCondition();
    }


    private void checkCondition()
    {
        // Hidden slots report true, so only the visible sources have to be covered; && stops at
        // the first slot that fails.
        bool result = checkSrcCondition(Src1ItemLayer) && checkSrcCondition(Src2ItemLayer) && checkSrcCondition(Src3ItemLayer) && checkSrcCondition(Src4ItemLayer);
        CombineBtnLayer.SetActive(result);

        // Thousands separator without decimals, e.g. 12345 gives "12,345".
        CostLabel.text = string.Format("{0:#,0}", recipe.COST);

        // A cost type not listed here, such as A_BADGE, which doRecipe does check, leaves the
        // previous sprite name in place.
        switch (recipe.COST_TYPE)
        {
            case "GOLD":
                CostTypeSprite.spriteName = "Icon_Money_Gold";
                break;
            case "GEM":
                CostTypeSprite.spriteName = "Icon_Money_Crystal";
                break;
            case "BADGE":
                CostTypeSprite.spriteName = "Icon_Money_Badge";
                break;
        }
    }
    private bool checkSrcCondition(GameObject layer)
    {
        return layer.GetComponent<RecipeMiniInfoController>().checkCondition();
    }

    private void setItem(string type, int idx)
    {
        // Material view: the trail gets this entry with a null StepRecipe slot, the recipe panel
        // gives way to the drop panel, and all source slots are hidden.
        setNoRecipeStep(type, idx);
        RecipeLayer.SetActive(false);
        DropLayer.SetActive(true);

        Node1Layer.SetActive(false);
        Node2Layer.SetActive(false);
        Node3Layer.SetActive(false);
        Node4Layer.SetActive(false);

        // Unlike setRecipe, a type outside these three sends no message at all.
        if (type == "ITEM")
        {
            MainItemLayer.SendMessage("setItem", idx);
        }
        else if (type == "ACCESSORY")
        {
            MainItemLayer.SendMessage("setAccessory", idx);
        }
        else if (type == "ESSENCE")
        {
            MainItemLayer.SendMessage("setEssence", idx);
        }

        Src1ItemLayer.SetActive(false);
        Src2ItemLayer.SetActive(false);
        Src3ItemLayer.SetActive(false);
        Src4ItemLayer.SetActive(false);

        DropLayer.GetComponent<DropLocationController>().setData(type, idx);
    }

    private void setStep(A.RecipeInfo r)
    {
        // Example with step_idx 2: layers 0 and 1 lose their focus marker, layers 2 onward are
        // hidden, then layer 2 is reactivated and focused.
        for (int i = 0; i < StepLayers.Length; i++)
        {
            if (i < step_idx)
            {
                setNormal(StepLayers[i]);
            }
            else
            {
                StepLayers[i].SetActive(false);
            }
        }

        setFocus(StepLayers[step_idx], r);
    }

    /// <summary>
    /// Same trail update as setStep, but the focused step takes its icon from the item, essence or
    /// accessory table instead of a recipe.
    /// </summary>
    private void setNoRecipeStep(string type, int idx)
    {
        for (int i = 0; i < StepLayers.Length; i++)
        {
            if (i < step_idx)
            {
                setNormal(StepLayers[i]);
            }
            else
            {
                StepLayers[i].SetActive(false);
            }
        }

        setFocus(StepLayers[step_idx], type, idx);
    }

    /// <summary>
    /// Only turns off the Focus child; the layer's own active state is left as it was.
    /// </summary>
    private void setNormal(GameObject stepLayer)
    {
        stepLayer.transform.FindChild("Focus").gameObject.SetActive(false);
    }
    private void setFocus(GameObject stepLayer, A.RecipeInfo r)
    {
        // Stored at the current depth so setStep(int) can rebuild this step later.
        StepRecipe[step_idx] = r;

        stepLayer.SetActive(true);
        UISprite icon = stepLayer.transform.FindChild("Icon").GetComponent<UISprite>();
        stepLayer.transform.FindChild("Focus").gameObject.SetActive(true);

        icon.spriteName = r.ResultSpriteName;
    }
    /// <summary>
    /// The icon comes from the table row's B for items and essences and D for accessories; any
    /// other type leaves the icon as it was.
    /// </summary>
    private void setFocus(GameObject stepLayer, string type, int idx)
    {
        // Null marks a depth that shows a material rather than a recipe.
        StepRecipe[step_idx] = null;

        stepLayer.SetActive(true);
        UISprite icon = stepLayer.transform.FindChild("Icon").GetComponent<UISprite>();
        stepLayer.transform.FindChild("Focus").gameObject.SetActive(true);

        if (type == "ITEM")
        {
            Item e = MainDataManager.getTableData().getItem(idx);
            icon.spriteName = e.B;
        }
        else if (type == "ESSENCE")
        {
            A.VMB e = MainDataManager.getTableData().getEssence(idx);
            icon.spriteName = e.B;
        }
        else if (type == "ACCESSORY")
        {
            A.BMB a = MainDataManager.getTableData().getAcc(idx);
            icon.spriteName = a.D;
        }
    }

    /// <summary>
    /// Left-pads with zeros and keeps the last four characters: "7" gives "0007", "12345" gives
    /// "2345".
    /// </summary>
    private string iconName(string icon)
    {
        string s = "0000" + icon;
        return s.Substring(s.Length - 4);
    }
    private void setRecipeSrc(string type, int idx, int cnt, GameObject srcLayer)
    {
        // An empty, "0" or "NONE" type marks an unused slot, which is hidden and not counted.
        if (string.IsNullOrEmpty(type) || type == "0" || type == "NONE")
        {
            srcLayer.SetActive(false);
            return;
        }
        srcLayer.SetActive(true);

        src_cnt++;

        if (type == "ITEM")
        {
            srcLayer.GetComponent<RecipeMiniInfoController>().setItem(idx);
        }
        else if (type == "ESSENCE")
        {
            srcLayer.GetComponent<RecipeMiniInfoController>().setEssence(idx);
        }
        else if (type == "ACCESSORY")
        {
            srcLayer.GetComponent<RecipeMiniInfoController>().setAccessory(idx);
        }

        // setCount reads the index stored by the call above, so it must come after it.
        srcLayer.GetComponent<RecipeMiniInfoController>().setCount(cnt);
    }


    /// <summary>
    /// Each of these moves one level down into the matching source of the current recipe.
    /// </summary>
    private void setNext1()
    {
        setNext(recipe.SRC_1_TYPE, recipe.SRC_1_IDX);
    }
    private void setNext2()
    {
        setNext(recipe.SRC_2_TYPE, recipe.SRC_2_IDX);
    }
    private void setNext3()
    {
        setNext(recipe.SRC_3_TYPE, recipe.SRC_3_IDX);
    }
    private void setNext4()
    {
        setNext(recipe.SRC_4_TYPE, recipe.SRC_4_IDX);
    }

    private void setNext(string type, int idx)
    {
        // The depth grows before loading so that setFocus writes the new entry into the next
        // StepRecipe slot.
        step_idx++;
        setRecipeInfo(type, idx);
    }

    /// <summary>
    /// These jump straight to a given depth of the trail.
    /// </summary>
    private void setStep0()
    {
        setStep(0);
    }
    private void setStep1()
    {
        setStep(1);
    }
    private void setStep2()
    {
        setStep(2);
    }
    private void setStep3()
    {
        setStep(3);
    }
    private void setStep4()
    {
        setStep(4);
    }

    private void setStep(int i)
    {
        // Nothing happens for the current step; otherwise the recipe stored for that depth is
        // reloaded, and the setStep run inside setRecipeInfo hides every deeper layer.
        if (i != step_idx)
        {
            step_idx = i;
            A.RecipeInfo r = StepRecipe[i];
            setRecipeInfo(r.RECIPE_TYPE, r.RESULT_IDX);
        }
    }

    private void doRecipe()
    {
        A.UserInfo p = MainDataManager.getUserData().getUserInfo();

        // Each known cost type is checked against its own balance; a type outside these four skips
        // the check.
        if (recipe.COST_TYPE == "GOLD" && p.GOLD < recipe.COST)
        {
            MainViewController.ToastAlert(A.MR.B("장비 조합 비용이 부족합니다."));
            return;
        }

        if (recipe.COST_TYPE == "GEM" && p.GEM < recipe.COST)
        {
            MainViewController.ToastAlert(A.MR.B("장비 조합 비용이 부족합니다."));
            return;
        }

        if (recipe.COST_TYPE == "BADGE" && p.BADGE < recipe.COST)
        {
            MainViewController.ToastAlert(A.MR.B("장비 조합 비용이 부족합니다."));
            return;
        }

        if (recipe.COST_TYPE == "A_BADGE" && p.A_BADGE < recipe.COST)
        {
            MainViewController.ToastAlert(A.MR.B("장비 조합 비용이 부족합니다."));
            return;
        }

        // When ITEM_COUNT exceeds the limit the combine starts at once; otherwise the inventory
        // check popup appears first, its first callback starts the combine, and the second does
        // nothing.
        int limit = MainDataManager.instance.getItemInventoryCount();

        if (p.ITEM_COUNT > limit)
        {
            showItemInvenAlert();
        }
        else
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(() => { showItemInvenAlert(); }, () => { });
        }
    }

    private void showItemInvenAlert()
    {
        // The effect is created as a sibling of this panel, pushed to z -1000 at unit scale, given
        // the recipe and started before the request is sent.
        Effect = (GameObject)Instantiate(Resources.Load("Popup/Popup_RecipeEff", typeof(GameObject)));
        Effect.transform.parent = this.gameObject.transform.parent;
        Effect.transform.localPosition = new Vector3(0f, 0f, -1000f);
        Effect.transform.localScale = new Vector3(1f, 1f, 1f);
        Effect.SendMessage("setRecipe", recipe);
        Effect.GetComponent<Animation>().Play();

        // For any step below the root the second argument is false; for the root it is true only
        // when gkd() returns a recipe.
        if (recipe.RECIPE_IDX != startRecipe.RECIPE_IDX)
        {
            MainDataManager.GetBattleManager().B(recipe.RECIPE_IDX, false, cbDoRecipe);
        }
        else
        {
            A.RecipeInfo selectedRecipe = MainDataManager.GetBattleManager().gkd();
            MainDataManager.GetBattleManager().B(recipe.RECIPE_IDX, selectedRecipe != null, cbDoRecipe);
        }
    }

    private void cbDoRecipe(A.VLB ret)
    {
        // On success the effect is finished but kept; if the item book list is active in the
        // hierarchy, it reloads items for ITEM recipes and accessories for any other type.
        if(ret.RESULT)
        {
            Effect.SendMessage("setRecipeEnd");
            GameObject itemInvenPopup = A.RR.B("09_Books/02_ItemBook/Left");
            if(itemInvenPopup.activeInHierarchy)
            {
                if(recipe.RECIPE_TYPE == "ITEM")
                    itemInvenPopup.GetComponent<AllItemListController>().loadMyItem();
                else
                    itemInvenPopup.GetComponent<AllItemListController>().loadMyAcc();
            }
        }
        else
        {
            // On failure the effect is finished and destroyed, and an error toast is shown.
            Effect.SendMessage("setRecipeEnd");
            Destroy(Effect);
            MainViewController.ToastAlert(A.MR.B("장비 제작 중 오류가 발생했습니다."));
        }
    }

    private void closeRecipe()
    {
        // Above depth 0 this steps back one level; at depth 0 an alert is shown, and its callback
        // hides the parent panel and refreshes the UNIT_EQUIP waiting count.
        if (step_idx > 0)
        {
            setStep(step_idx - 1);
        }
        else if (step_idx == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("장비 제작을 완료했습니다."),
                () =>
                {
                    this.gameObject.transform.parent.gameObject.SetActive(false);
                    MainDataManager.instance.refreshWaitingCount(MainDataManager.WAITING_LIST.UNIT_EQUIP);
                }, 0f);
        }


    }
}
