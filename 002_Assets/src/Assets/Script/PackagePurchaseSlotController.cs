/*
 * Shows one package product as an image slot and sends its purchase request. While a repurchase
 * lock is active, it also shows a live countdown to when the product can be bought again.
 * setProductInfo stores the product and the popup that owns the slot. Update then calls
 * repaymentRemain every frame while the lock object is visible. purchase refuses with a toast
 * while that countdown is showing. cbBuyCashProduct reports the server result, refreshes the mail
 * counters and closes the popup on success.
 */
using System;
using UnityEngine;
using GameCore;

public class PackagePurchaseSlotController : MonoBehaviour
{
	public UITexture imageTexture;
	public GameObject repaymentObject;
	public UILabel repaymentLabel;
	private GameObject popupPayment;
	private A.MMB product;

	private void Start()
	{
	}

	private void Update()
	{
		if (repaymentObject != null && repaymentObject.activeSelf)
		{
			this.repaymentRemain();
		}
	}

	/// <summary>
	/// A product with no external image URL hides the whole slot. A RE_PAYMENT_AT greater than 0
	/// shows the repurchase lock.
	/// </summary>
	public void setProductInfo(GameObject go, A.MMB product, int vip_lv, string text_bonus_gem = "")
	{
		this.popupPayment = go;
		this.product = product;
		if (!string.IsNullOrEmpty(product.EXTERNAL_IMG_URL))
		{
			FQ.B(this.imageTexture, product.EXTERNAL_IMG_URL, true);
			if (this.repaymentObject != null)
			{
				this.repaymentObject.SetActive(product.RE_PAYMENT_AT > 0L);
			}
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	public void purchase()
	{
		if (this.repaymentObject.activeSelf)
		{
			// Only FLATRATE and PACKAGE types get a message; any other type does nothing while the
			// lock is shown.
			switch (this.product.PRODUCT_TYPE)
			{
			case "FLATRATE":
				MainViewController.ToastAlert(Localizer.Translate("마지막 보상 이전에 재구매 하실 수 없습니다."));
				break;
			case "PACKAGE":
				MainViewController.ToastAlert(Localizer.Translate("패키지 상품은 구매 후 7일 이후에 재구매 가능합니다."));
				break;
			}
		}
		else
		{
			MainDataManager.GetFirebaseManager().B(this.product);
		}
	}

	private void cbBuyCashProduct(A.VLB result)
	{
		if (result.RESULT)
		{
			// Two mail buttons are refreshed, one in the lobby and one in the common title bar;
			// only the second is null-checked.
			GameObject.Find("Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail").GetComponent<MessageCheckController>().checkMessageCount();
			GameObject gameObject = GameObject.Find("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
			if (gameObject != null)
			{
				gameObject.GetComponent<MessageCheckController>().checkMessageCount();
			}
			MainViewController.ToastAlert(Localizer.Translate("구매를 완료했습니다.\n편지함을 확인해 주세요."));
			if (this.popupPayment != null)
			{
				this.popupPayment.SetActive(false);
			}
		}
		else
		{
			switch (result.RESULT_CODE)
			{
			case "HAS_VALID_FLAT_RATE_PRODUCT":
				MainViewController.ToastAlert(Localizer.Translate("마지막 보상 이전에 재구매 하실 수 없습니다."));
				break;
			case "PACKAGE_PRODUCT_TERM":
				MainViewController.ToastAlert(Localizer.Translate("패키지 상품은 구매 후 7일 이후에 재구매 가능합니다."));
				break;
			default:
				// Unknown codes are shown to the player as the raw code text.
				MainViewController.ToastAlert(result.RESULT_CODE);
				break;
			}
		}
	}

	private void repaymentRemain()
	{
		if (this.product == null)
		{
			return;
		}
		if (!this.repaymentObject.activeSelf)
		{
			return;
		}
		string str = string.Empty;
		// The timestamp is turned to local time before subtracting, so the countdown is measured
		// against the device clock.
		TimeSpan timeSpan = Util.GameExtensions.ToDateTime(this.product.RE_PAYMENT_AT).ToLocalTime() - DateTime.Now;
		// TimeSpan parts all carry the span's sign, so once the time has passed at least one part
		// is negative and the lock is hidden. An exact zero still passes.
		if (timeSpan.Days >= 0 && timeSpan.Hours >= 0 && timeSpan.Minutes >= 0 && timeSpan.Seconds >= 0)
		{
			// Only the largest unit is shown: 2 days 5 hours shows the day text with 2. 0 days 3
			// hours shows hours with 3. 45 seconds shows minutes with 0.
			if (timeSpan.Days > 0)
			{
				str = Localizer.Translate("_DAYS_일 남음").Replace("_DAYS_", timeSpan.Days.ToString());
			}
			else if (timeSpan.Hours > 0)
			{
				str = Localizer.Translate("_HOURS_시간 남음").Replace("_HOURS_", timeSpan.Hours.ToString());
			}
			else
			{
				str = Localizer.Translate("_MINS_분 남음").Replace("_MINS_", timeSpan.Minutes.ToString());
			}
			this.repaymentLabel.text = str;
		}
		else
		{
			this.repaymentObject.SetActive(false);
		}
	}
}
