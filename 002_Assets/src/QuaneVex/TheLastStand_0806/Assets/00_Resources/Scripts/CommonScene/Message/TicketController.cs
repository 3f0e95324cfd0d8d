/*
 * Claims a message attachment by its sequence number. In the callback it shows one localized toast
 * for each currency in the returned record that is above zero, then reloads the message list. When
 * enabled, it positions the shared message list once, guarded by that list's first-open flag.
 */
using UnityEngine;
using System;
using DATA;
using DataChef;
using DataChef.TableEngine;


public class TicketController : MonoBehaviour {
	public MessageListController msgListController;

	void OnEnable() {
		if (msgListController.getIsFirstOpen()) {
			msgListController.setIsFirstOpen(false);
			msgListController.initPosition ();
		}
	}

	public void getAttach(long msg_seq) {
		GameData.Instance.rec_attach (msg_seq,giftCallBack);
	}

	/// <summary>
	/// Each check is independent, so a gift of gold and gems shows two toasts. An amount of zero or
	/// below shows none, and the placeholder in each text is replaced by the amount.
	/// </summary>
	void giftCallBack (A.SMB cost) {
		// cost 뽑기권 정보
		if (cost.GOLD > 0) {
			MainViewController.ToastAlert(GameData.Instance.getLocalizeString("_GOLD_ 골드를 선물 받았습니다.").Replace("_GOLD_",cost.GOLD.ToString()));
		}
		
		if (cost.GEM > 0) {
			MainViewController.ToastAlert(GameData.Instance.getLocalizeString("보석 _GEM_개를 선물 받았습니다.").Replace("_GEM_",cost.GEM.ToString()));
		}
		
		if (cost.TICKET > 0) {
			MainViewController.ToastAlert(GameData.Instance.getLocalizeString("티켓 _TICKET_개를 선물 받았습니다.").Replace("_TICKET_",cost.TICKET.ToString()));
		}

		if (cost.L_TICKET > 0) {
			MainViewController.ToastAlert(GameData.Instance.getLocalizeString("리그 티켓 _L_TICKET_개를 선물 받았습니다.").Replace("_L_TICKET_",cost.L_TICKET.ToString()));
		}

		if (cost.F_PT > 0) {
			MainViewController.ToastAlert(GameData.Instance.getLocalizeString("우정 포인트 _F_PT_개를 선물 받았습니다.").Replace("_F_PT_",cost.F_PT.ToString()));
		}
		
		msgListController.loadMessage ();
	}

}
