/*
 * Shows the player's VIP progress and a row of package products with the VIP bonus added. Start
 * runs get_user_info and registers it for CHANGE_USER_ACCOUNT, so the labels and slots are rebuilt
 * whenever the account changes. get_user_info fills the VIP labels and slider, then passes
 * PRODUCT_TYPE and cbGetPaymentGemList to the manager's B. The callback works out the bonus once,
 * adds it to each product and lays out one slot per product using cellWidth and idx. OnEnable and
 * OnDisable use PlayerPrefs to decide whether a checkbox shows and to store when it was ticked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using Util;

public class PackagePurchaseController : MonoBehaviour 
{
    public UIGrid grid;
    public GameObject slot;
    public UILabel userVipLevelLabel;
    public UISlider userVipLevelSlider;
    public UILabel userVipLevelExpLabel;
    public UILabel userVipLevelLeftToNextLabel;
    public UILabel descLabel;
    public UICheckbox checkbox;

    /// <summary>
    /// Holds 0 until the first makeSlot call reads the grid's cell width.
    /// </summary>
    private float cellWidth;
    private int idx;

    private string PRODUCT_TYPE = "PACKAGE_FLATRATE"; 

    // Use this for initialization
    void Start()
    {
        get_user_info();
        MainDataManager.instance.addEventListener(MainDataManager.DataEvent.CHANGE_USER_ACCOUNT, base.gameObject, get_user_info);
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable()
    {
        // The checkbox shows only when the flag is "Y". The flag is reset to "N" right away, so
        // later openings hide the checkbox until the flag becomes "Y" again.
        checkbox.gameObject.SetActive(PlayerPrefsUtil.GetString("IS_SHOW_PACKAGE_PURCHASE") == "Y");
        PlayerPrefsUtil.SetString("IS_SHOW_PACKAGE_PURCHASE", "N");
    }

    private void OnDisable()
    {
        if (checkbox.gameObject.activeSelf)
        {
            string KEY = "HIDE_PACKAGE_PURCHASE";
            // A ticked box stores today's date as yyyyMMdd, and an unticked one stores an empty
            // string. Nothing is written when the checkbox was hidden.
            string VALUE = ( checkbox.isChecked ) ? System.DateTime.Now.ToString("yyyyMMdd") : string.Empty;
            PlayerPrefsUtil.SetString(KEY, VALUE);
        }
    }

    public void get_user_info()
    {
        A.UserAccount r1 = MainDataManager.instance.getUser();

        userVipLevelLabel.text = r1.VIP_LV.ToString();

        // Looks up the next level. A null result is treated as the maximum VIP level.
        A.GemPriceInfo vip_info = MainDataManager.instance.getVipInfoForNextLevel(r1.VIP_LV + 1);

        if (vip_info == null)
        {
            // max vip level
            userVipLevelExpLabel.text = r1.VIP_POINT.ToString();
            userVipLevelSlider.sliderValue = 1;
            userVipLevelLeftToNextLabel.text = string.Empty;
        }
        else
        {
            userVipLevelExpLabel.text = r1.VIP_POINT + "/" + vip_info.GEM;
            // Fills the bar by the ratio of points to the next level's GEM threshold; for example,
            // 150 of 300 gives 0.5.
            userVipLevelSlider.sliderValue = ((float)(r1.VIP_POINT)) / vip_info.GEM;
            // The remaining points are divided by 10 and rounded up: with GEM 300 and VIP_POINT
            // 155, 145 remains, giving 14.5 and then 15. The next level number is shown alongside.
            userVipLevelLeftToNextLabel.text = string.Format(Localizer.Translate("¥{0} 구매시 VIP {1}"), string.Format("{0:#,0}", System.Math.Ceiling((decimal)(vip_info.GEM - r1.VIP_POINT) / new decimal(10))), r1.VIP_LV + 1);
        }

        // Both values at zero select the first-payment message; any other combination gets the
        // general message.
        if (r1.VIP_LV == 0 && r1.VIP_POINT == 0)
        {
            descLabel.text = Localizer.Translate("첫결제를 하시면 보석을 2배로 드립니다!");
        }
        else
        {
            descLabel.text = Localizer.Translate("화려한 구성의 상품들을 멋진 가격으로 만나 보세요!");
        }

        MainDataManager.GetEquipCharManager().B(PRODUCT_TYPE, cbGetPaymentGemList);
    }

    private void cbGetPaymentGemList(List<A.MMB> list)
    {
        A.UserAccount r1 = MainDataManager.instance.getUser();

        string text_bonus_gem = string.Empty;

        // Stays 0 when the VIP level is 0, when the BONUSGEM_0 key is missing, or when VALUE_TYPE
        // is neither PERCENT nor COUNT. In those cases each product keeps its own value.
        int count_BONUSGEM_0 = 0;
        A.GradeValueInfo vpab = null;
        if (r1.VIP_LV > 0)
        {
            Dictionary<string, A.GradeValueInfo> vipPrivilegeByvip_lv_KEY_CODE_4 = MainDataManager.GetStageManager().ghn(r1.VIP_LV);
            if (vipPrivilegeByvip_lv_KEY_CODE_4.ContainsKey("BONUSGEM_0"))
            {
                vpab = vipPrivilegeByvip_lv_KEY_CODE_4["BONUSGEM_0"];
                // The label becomes, for example, "+10%" for PERCENT 10 or "+500" for COUNT 500.
                // It is just "+" for any other type, and empty when there is no entry.
                text_bonus_gem = "+";
                switch (vpab.VALUE_TYPE)
                {
                    case "PERCENT":
                        text_bonus_gem += (vpab.INT_VALUE + "%");
                        break;
                    case "COUNT":
                        text_bonus_gem += vpab.INT_VALUE;
                        break;
                    default:
                        break;
                }
            }
        }

        // Cleared only after the bonus is known and before the loop, so a rerun triggered by an
        // account change replaces the old slots.
        clearProductList();

        foreach (A.MMB product in list)
        {
            if (r1.VIP_LV > 0 && vpab != null)
            {
                switch (vpab.VALUE_TYPE)
                {
                    case "PERCENT":
                        // PERCENT example: 250 at 10% gives 25. For 45 at 5% the result is 2.25,
                        // which rounds to 2, while an exact .5 rounds up through AwayFromZero.
                        float fTemp = product.PRODUCT_VALUE * vpab.INT_VALUE / 100f;
                        count_BONUSGEM_0 = System.Convert.ToInt32(System.Math.Round(fTemp, System.MidpointRounding.AwayFromZero));
                        break;
                    case "COUNT":
                        count_BONUSGEM_0 = vpab.INT_VALUE;
                        break;
                    default:
                        break;
                }
            }
            // Adds the bonus to the product object itself, so the value the slot receives already
            // includes it.
            product.PRODUCT_VALUE += count_BONUSGEM_0;

            makeSlot(product, r1.VIP_LV, text_bonus_gem);
        }
    }

    private void makeSlot(A.MMB product, int vip_lv, string text_bonus_gem)
    {
        if (cellWidth == 0)
        {
            cellWidth = grid.GetComponent<UIGrid>().cellWidth;
        }

        GameObject go = (GameObject)Instantiate(slot);
        go.transform.parent = grid.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        // Slots are spaced by hand along x: with idx 2 and cellWidth 200, the slot sits at x 400.
        go.transform.localPosition = new Vector3(cellWidth * idx, 0, 0);

        PackagePurchaseSlotController script = go.GetComponent<PackagePurchaseSlotController>();
        script.gameObject.name = "Slot_" + fillZero(idx);
        // Passes this controller's GameObject along with the product, the VIP level and the bonus
        // label text.
        script.setProductInfo(this.gameObject, product, vip_lv, text_bonus_gem);

        idx++;
    }

    private void clearProductList()
    {
        GameExtensions.DestroyChildren(grid);
        idx = 0;
    }

    // for naming
    private string fillZero(int idx)
    {
        // Keeps the last two characters: idx 5 gives "05", and 123 gives "23".
        string s = "00" + idx;
        return s.Substring(s.Length - 2);
    }
}
