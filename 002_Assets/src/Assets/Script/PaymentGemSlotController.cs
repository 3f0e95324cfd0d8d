/*
 * Fills one gem product slot and handles its purchase. setProductInfo writes the amounts into the
 * product's display-name and price templates, then puts the results in the labels. purchase asks
 * for confirmation and calls _purchase, which uses the platform store on Apple platforms and a
 * server call by cash product sequence elsewhere. cbBuyCashProduct shows the server result.
 */
using System;
using UnityEngine;
using GameCore;

public class PaymentGemSlotController : MonoBehaviour
{
	public UILabel productValueLabel;
	public UILabel paymentValueLabel;
	public UISprite gemImageSprite;
	private A.MMB product;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setProductInfo(A.MMB product)
	{
		this.product = product;
		// A positive F_PRODUCT_VALUE shows two amounts. For example, C_PRODUCT_VALUE 1000 and
		// F_PRODUCT_VALUE 200 give "1,000+200". Otherwise PRODUCT_VALUE alone is shown.
		if (product.F_PRODUCT_VALUE > 0)
		{
			// The template is overwritten on the shared product object, so a second call finds no
			// placeholder left to replace.
			product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.C_PRODUCT_VALUE) + "+" + string.Format("{0:#,0}", product.F_PRODUCT_VALUE));
		}
		else
		{
			product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
		}
		product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[BONUS_VALUE]", string.Empty);
		// Only templated prices are filled in; a price that is already formatted, such as one set
		// from store display prices, is left as it is.
		if (product.PAYMENT_DP_VALUE.IndexOf("[PAYMENT_VALUE]") > -1)
		{
			product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
		}
		this.productValueLabel.text = product.PRODUCT_DP_NAME;
		this.paymentValueLabel.text = product.PAYMENT_DP_VALUE;
		this.gemImageSprite.spriteName = product.SPRITE_NAME;
	}

	public void purchase()
	{
		// The confirm text uses PRODUCT_VALUE, whatever the bonus split is. The "#,0" format turns
		// 1234567 into "1,234,567".
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("보석 _VALUE_개를 구매하시겠습니까?").Replace("_VALUE_", string.Format("{0:#,0}", this.product.PRODUCT_VALUE)), new MainViewController.confirmCallBack(this._purchase));
	}

	/// <summary>
	/// Public so it can be given as the confirm callback.
	/// </summary>
	public void _purchase()
	{
		if (PlatformInfo.isApplePlatform)
		{
			MainDataManager.GetFirebaseManager().B(this.product);
		}
		else
		{
			MainDataManager.GetEquipCharManager().C(this.product.CASH_PRODUCT_SEQ, new Action<A.VLB>(this.cbBuyCashProduct));
		}
	}

	private void cbBuyCashProduct(A.VLB result)
	{
		if (result.RESULT)
		{
			GameObject gameObject = GameObject.Find("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
			if (gameObject != null)
			{
				gameObject.GetComponent<MessageCheckController>().checkMessageCount();
			}
			MainViewController.ToastAlert(Localizer.Translate("구매를 완료했습니다.\n편지함을 확인해 주세요."));
		}
		else
		{
			// The same result-code mapping as the package slot; unknown codes are shown raw.
			switch (result.RESULT_CODE)
			{
			case "HAS_VALID_FLAT_RATE_PRODUCT":
				MainViewController.ToastAlert(Localizer.Translate("마지막 보상 이전에 재구매 하실 수 없습니다."));
				break;
			case "PACKAGE_PRODUCT_TERM":
				MainViewController.ToastAlert(Localizer.Translate("패키지 상품은 구매 후 7일 이후에 재구매 가능합니다."));
				break;
			default:
				MainViewController.ToastAlert(result.RESULT_CODE);
				break;
			}
		}
	}
}
