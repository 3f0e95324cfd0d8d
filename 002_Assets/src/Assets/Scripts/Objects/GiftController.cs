/*
 * Claims a message's attachment and reports what arrived. getAttach asks GameData for the
 * attachment, with giftCallBack as the reply handler. The callback checks each reward field in
 * turn, so one gift can raise several toasts, and it ends by reloading the list through
 * msgListController. OnEnable uses the same controller's first-open flag so the list position is
 * reset only on the first enable.
 */
using UnityEngine;
using DataChef;
using GameCore;

public class GiftController : MonoBehaviour {
	public MessageListController msgListController;

	private void OnEnable() {
		// The flag is cleared before initPosition, so later enables keep the current position.
		if(msgListController.getIsFirstOpen()) {
			msgListController.setIsFirstOpen(false);
			msgListController.initPosition();
		}
	}

	public void getAttach(long msg_seq) {
		GameData.Instance.rec_attach (msg_seq, this.giftCallBack);
	}

	private void giftCallBack(A.SMB gift) {
		// Currency fields follow one pattern: call B with JBB.C, then fill the translated template
		// with the amount formatted by {0:#,0}, which shows 12500 as 12,500 under a culture that
		// uses commas.
		if(gift.GOLD > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("_GOLD_ 골드를 선물 받았습니다.");
			msg = msg.Replace ("_GOLD_", string.Format ("{0:#,0}", gift.GOLD));
			MainViewController.ToastAlert (msg);
		}
		if (gift.GEM > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("보석 _GEM_개를 선물 받았습니다.");
			msg = msg.Replace ("_GEM_", string.Format ("{0:#,0}", gift.GEM));
			MainViewController.ToastAlert (msg);
		}
		if(gift.TICKET > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("티켓 _TICKET_개를 선물 받았습니다.");
			msg = msg.Replace ("_TICKET_", string.Format ("{0:#,0}", gift.TICKET));
			MainViewController.ToastAlert (msg);
		}
		if(gift.L_TICKET > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("리그 티켓 _L_TICKET_개를 선물 받았습니다.");
			msg = msg.Replace ("_L_TICKET_", string.Format ("{0:#,0}", gift.L_TICKET));
			MainViewController.ToastAlert (msg);
		}
		if (gift.BADGE > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("대전훈장 _BADGE_개를 선물 받았습니다.");
			msg = msg.Replace ("_BADGE_", string.Format ("{0:#,0}", gift.BADGE));
			MainViewController.ToastAlert (msg);
		}
		if (gift.A_BADGE > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("아레나훈장 _A_BADGE_개를 선물 받았습니다.");
			msg = msg.Replace ("_A_BADGE_", string.Format ("{0:#,0}", gift.A_BADGE));
			MainViewController.ToastAlert (msg);
		}
		if(gift.HERO > 0) {
			// Heroes and items are shown only when RECEIVED is set; otherwise a toast says the
			// matching bag is full.
			if (gift.RECEIVED) {
				MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
				A.KNB HERO = MainDataManager.instance.GetHeroData (gift.HERO);
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().setMessageHero (HERO);
			} else {
				MainViewController.ToastAlert (Localizer.Translate("영웅 가방이 부족해서 선물을 받을 수 없습니다."));
			}
		}
		if(gift.ITEM > 0) {
			if (gift.RECEIVED) {
				MainDataManager.GetBattleManager().B(A.TBB.GZ.E);
				Item ITEM = MainDataManager.instance.getItem (gift.ITEM);
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().setItem (ITEM);
			} else {
				MainViewController.ToastAlert (Localizer.Translate("장비 가방이 부족해서 선물을 받을 수 없습니다."));
			}
		}
		// Accessories skip the RECEIVED check and go straight to the main view.
		if(gift.ACCESSORY > 0) {
			MainDataManager.GetBattleManager().B(A.TBB.GZ.G);
			A.BMB ACCESSORY = MainDataManager.instance.getAccessoryDB (gift.ACCESSORY);
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().setAccessory (ACCESSORY);
		}
		if(gift.ESSENCE > 0) {
			// Essence uses JBB.D instead of JBB.C, and its name comes from ESSENCE_IDX, while
			// ESSENCE holds the count.
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.D);
			A.VMB ESSENCE = MainDataManager.instance.getJobEssenceDB (gift.ESSENCE_IDX);
			string msg = Localizer.Translate("_ESSENCE_NAME_ _ESSENCE_개를 선물 받았습니다.");
			msg = msg.Replace ("_ESSENCE_NAME_", ESSENCE.NAME);
			msg = msg.Replace ("_ESSENCE_", string.Format ("{0:#,0}", gift.ESSENCE));
			MainViewController.ToastAlert (msg);
		}
		if (gift.F_PT > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("우정 포인트 _F_PT_개를 선물 받았습니다.");
			msg = msg.Replace ("_F_PT_", string.Format ("{0:#,0}", gift.F_PT));
			MainViewController.ToastAlert (msg);
		}
		if (gift.A_PT > 0) {
			MainDataManager.GetEquipCharManager().B(MainDataManager.JBB.C);
			string msg = Localizer.Translate("회원 포인트 _A_PT_개를 선물 받았습니다.");
			msg = msg.Replace ("_A_PT_", string.Format ("{0:#,0}", gift.A_PT));
			MainViewController.ToastAlert (msg);
		}
		// Runs after every branch, even when no field was positive.
		msgListController.loadMessage();
	}
}
