/*
 * Shows one store product in a slot and runs its purchase flow. setProductInfo keeps the product
 * and fills the labels and sprites. purchase asks MainViewController to confirm, and only that
 * confirm callback reaches _purchase. _purchase checks the payment with A.JR.B before sending
 * PRODUCT_SEQ to the manager, and cbBuyProduct reports the outcome in a toast. setProductInfo must
 * run before purchase, because every later step reads the stored product.
 */
using UnityEngine;
using System;
using GameCore;

public class BuyProductSlotController : MonoBehaviour
{
    public UILabel productValueLabel;
    public UILabel paymentValueLabel;
    public UISprite paymentTypeSprite;
    public UISprite gemImageSprite;

    private A.StoreProductInfo product;

    void Start ()
    {
    }

    void Update ()
    {
    }

    public void setProductInfo(A.StoreProductInfo product)
    {
        this.product = product;

        // The result is written back into the product object itself, so its placeholder is gone
        // after the first call. The value is grouped by thousands, e.g. 12000 shows as 12,000
        // under a comma-grouping culture.
        product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
        product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));

        productValueLabel.text = product.PRODUCT_DP_NAME;
        paymentValueLabel.text = product.PAYMENT_DP_VALUE;

        A.JR.B(paymentTypeSprite, product.PAYMENT_TYPE);
        gemImageSprite.spriteName = product.SPRITE_NAME;
    }

    public void purchase()
    {
        string currency = A.JR.C(product.PRODUCT_TYPE);
        // _TYPE_ takes the currency text from A.JR.C, and _VALUE_ takes the raw PRODUCT_VALUE
        // without thousands grouping.
        string message = Localizer.Translate("_TYPE_ _VALUE_개를 구매하시겠습니까?").Replace("_TYPE_", currency).Replace("_VALUE_", product.PRODUCT_VALUE.ToString());
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(message, _purchase);
    }

    public void _purchase()
    {
        // The int cast drops any fraction of PAYMENT_VALUE before the check. When the check fails,
        // a translated toast is shown and no purchase request is sent.
        if (!A.JR.B(product.PAYMENT_TYPE, (int)product.PAYMENT_VALUE))
        {
            MainViewController.ToastAlert(Localizer.Translate(A.JR.B(product.PAYMENT_TYPE)));
            return;
        }

        MainDataManager.GetEquipCharManager().B(product.PRODUCT_SEQ, (Action<A.VLB>)cbBuyProduct);
    }

    private void cbBuyProduct(A.VLB result)
    {
        if (result.RESULT)
        {
            MainDataManager.instance.insertUpdateRecvList(E_UPDATE_RECV_LIST.TOPMenu);        // 골드, 보석은 항상 최신으로 가져온다.
            MainViewController.ToastAlert(Localizer.Translate("구매를 완료했습니다."));
        }
        else
        {
            switch (result.RESULT_CODE)
            {
                // 재구매 불가합니다. 마지막 보상을 받은 후 재구매 하실 수 있습니다.
                case E_PAYMENT_RESULT.HAS_VALID_FLAT_RATE_PRODUCT:
                    MainViewController.ToastAlert(Localizer.Translate("마지막 보상 이전에 재구매 하실 수 없습니다."));
                    break;

                // 패키지 상품 7일 제한
                case E_PAYMENT_RESULT.PACKAGE_PRODUCT_TERM:
                    MainViewController.ToastAlert(Localizer.Translate("패키지 상품은 구매 후 7일 이후에 재구매 가능합니다."));
                    break;

                // Any other code is toasted as the raw RESULT_CODE, without translation.
                default:
                    MainViewController.ToastAlert(result.RESULT_CODE);
                    break;
            }
        }
    }


}
