/*
 * Shows a daily resource-exchange offer and carries it out. setType stores the resource type and
 * asks the server for its exchange info. The reply is stored and drawn by setResourceInfo.
 * doExchangeResource uses the "-" cost label set there as the sold-out marker, checks the price
 * with A.JR.B, and then sends the exchange. On success, the panel hides itself after a short
 * delay.
 */
using System;
using UnityEngine;
using GameCore;
using Util;

public class ResourceExchangeController : MonoBehaviour
{
	public UISprite ResourceSprite;
	public UILabel ResourceCountLabel;
	public UILabel CostLabel;
	public UILabel TitleLabel;
	private A.ResourceChargeInfo ResourceExInfo;
	private string resource_type = string.Empty;

	public void setType(string type)
	{
		this.resource_type = type;
		MainDataManager.GetEquipCharManager().B(type, new Action<A.ResourceChargeInfo>(this._getResourceExchangeInfo));
	}

	private void _getResourceExchangeInfo(A.ResourceChargeInfo resultInfo)
	{
		this.ResourceExInfo = resultInfo;
		this.setResourceInfo();
	}

	private void setResourceInfo()
	{
		string text = string.Empty;
		// Types other than these four leave text empty, and then nothing on the panel is updated.
		switch (this.resource_type)
		{
		case "TICKET":
			text = "Shop_ticket_01";
			break;
		case "GOLD":
			text = "Shop_Gold_01";
			break;
		case "GEM":
			text = "Shop_crystal_01";
			break;
		case "L_TICKET":
			text = "Shop_LeagueTicket_01";
			break;
		}
		if (text != string.Empty)
		{
			this.ResourceSprite.spriteName = text;
			this.ResourceCountLabel.text = string.Format("x{0:n0}", this.ResourceExInfo.RESOURCE_VALUE);
			// The offer is buyable only when the reply matches the requested type and COUNT has
			// not passed MAX_COUNT.
			if (this.resource_type == this.ResourceExInfo.RESOURCE_TYPE && this.ResourceExInfo.COUNT <= this.ResourceExInfo.MAX_COUNT)
			{
				this.CostLabel.text = string.Format("{0:n0}", this.ResourceExInfo.PAYMENT_VALUE);
				// The amount left is MAX_COUNT - (COUNT - 1): with MAX_COUNT 5 and COUNT 3 this
				// shows 3.
				this.TitleLabel.text = string.Format(Localizer.Translate("{0}을(를) 구입하시겠습니까?\n(오늘 구입가능: {1})"), A.JR.C(this.ResourceExInfo.RESOURCE_TYPE), this.ResourceExInfo.MAX_COUNT - (this.ResourceExInfo.COUNT - 1));
			}
			else
			{
				this.CostLabel.text = "-";
				this.TitleLabel.text = Localizer.Translate("오늘 구입할 수 있는 횟수를 모두 사용하셨습니다.");
			}
		}
	}

	public void doExchangeResource()
	{
		// Depends on setResourceInfo having written "-" for a sold-out or mismatched offer.
		if (this.CostLabel.text == "-")
		{
			MainViewController.ToastAlert(Localizer.Translate("오늘은 더 이상 구입할 수 없습니다."));
			return;
		}
		// A false result from the check shows the cost-shortage toast, and nothing is sent to the
		// server.
		if (!A.JR.B(this.ResourceExInfo.PAYMENT_TYPE, this.ResourceExInfo.PAYMENT_VALUE))
		{
			MainViewController.ToastAlert(Localizer.Translate("구입비용이 부족합니다."));
			return;
		}
		MainDataManager.GetEquipCharManager().B(this.ResourceExInfo, new Action<A.VLB>(this.cbExchangeResource));
	}

	private void cbExchangeResource(A.VLB r)
	{
		if (!r.RESULT)
		{
			MainViewController.ToastAlert(Localizer.Translate("구매 중 오류가 발생하였습니다."));
		}
		else
		{
			MainViewController.ToastAlert(Localizer.Translate("구매에 성공하였습니다."));
			// A 0.2 second delay before hiding the panel.
			GameExtensions.InvokeDelayed(this, delegate
			{
				this.gameObject.SetActive(false);
			}, 0.2f);
		}
	}
}
