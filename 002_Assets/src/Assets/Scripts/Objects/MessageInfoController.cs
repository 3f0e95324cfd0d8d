/*
 * Fills one mail row and guards claiming its attachment. setMessage stores the mail and shows its
 * text, the time left, and the sender. getAttach checks bag space for the attachment type and, if
 * there is room, passes the mail sequence upward with SendMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;

public class MessageInfoController : MonoBehaviour {
	public UILabel messageLabel;
	public UILabel remainTimeLabel;
	public UILabel senderNameLabel;
	public GameObject adminLayer;
	public UISprite adminFaceSprite;
	public GameObject userLayer;
	public UITexture userImgTexture;

	public A.MailInfo msg;

	public void setMessage(A.MailInfo msg) {
		this.msg = msg;
	    this.messageLabel.text = msg.MESSAGE;
	    // Time left is CLOSE_AT minus CURRENT_AT; when it is negative, the label keeps its old
	    // text.
	    TimeSpan remainTime = msg.CLOSE_AT - msg.CURRENT_AT;

				if(remainTime.TotalSeconds >= 0) {
					string remainString = string.Empty;

					// A year or more reads as unlimited; otherwise the label shows days and hours,
					// hours and minutes, or minutes alone, so 2 days 5 hours shows 2 and 5 and
					// under a minute shows 0.
					if(remainTime.Days >= 365) {
						remainString = Localizer.Translate("기간 제한 없음");
					}
					else if (remainTime.Days > 0) {
						remainString = Localizer.Translate("_DAYS_일 _HOURS_시간 남음");
						remainString = remainString.Replace ("_DAYS_", remainTime.Days.ToString()).Replace ("_HOURS_", remainTime.Hours.ToString());
					} 
					else if (remainTime.Hours > 0) {
						remainString = Localizer.Translate("_HOURS_시간 _MINS_분 남음");
						remainString = remainString.Replace ("_HOURS_", remainTime.Hours.ToString()).Replace ("_MINS_", remainTime.Minutes.ToString());
					} 
					else {
						remainString = Localizer.Translate("_MINS_분 남음");
						remainString = remainString.Replace ("_MINS_", remainTime.Minutes.ToString());
					}
					this.remainTimeLabel.text = remainString;
				}
		// Negative senders use the admin layer, with -1 getting one face and name and other
		// negatives the other; positive senders use the user layer; zero hides both layers but
		// still takes the user branch.
		this.adminLayer.SetActive (msg.FROM_USER_SEQ < 0);
		this.userLayer.SetActive (msg.FROM_USER_SEQ > 0);
		if(msg.FROM_USER_SEQ < 0) {
			this.adminFaceSprite.spriteName = (msg.FROM_USER_SEQ == -1) ? "NpcFace_Enji_2" : "NpcFace_Arthur";
			this.senderNameLabel.text = (msg.FROM_USER_SEQ == -1) ? Localizer.Translate("하이마스터 엔지") : Localizer.Translate("아서");
		} else {
			// 이미지 설정
			FQ.B (this.userImgTexture, msg.IMG_URL, true);
			this.senderNameLabel.text = msg.USER_NAME;
		}
	}

	public void getAttach() {
		// Summon attachments are checked by what the summon produced.
		string attach_type = msg.ATTACH_TYPE == "SUMMON" ? msg.SUMMON_RESULT_TYPE : msg.ATTACH_TYPE;
		if (attach_type == "RANDOMBOX") {
			A.UserInfo user_info = MainDataManager.GetUserMaximumData();
			List<UnitInfo> list = MainDataManager.GetHeroUnitInvenDatas();
			// A random box needs a free slot in both the hero bag and the item bag.
			if(list.Count >= user_info.UNIT_COUNT) {
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckHeroInvenPopup(null, null, 1);
				return;
			}
			int item_cnt = MainDataManager.GetItemUnitInvenCount();
			if(item_cnt >= user_info.ITEM_COUNT) {
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckItemInvenPopup(null, null, 1);
				return;
			}
		}
		if(attach_type == "HERO") {
			A.UserInfo user_info = MainDataManager.GetUserMaximumData();
			List<UnitInfo> list = MainDataManager.GetHeroUnitInvenDatas();
			// Counts below 1 count as 1: with 48 heroes, a cap of 50 and 3 attached, 51 exceeds 50
			// and the popup opens with 3.
			int attach_count = msg.ATTACH_COUNT > 1 ? msg.ATTACH_COUNT : 1;
			if((list.Count + attach_count) > user_info.UNIT_COUNT) {
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckHeroInvenPopup(null, null, attach_count);
				return;
			}
		}
		if(attach_type == "ITEM" || attach_type == "ACCESSORY") {
			A.UserInfo user_info = MainDataManager.GetUserMaximumData();
			int item_cnt = MainDataManager.GetItemUnitInvenCount();
			int attach_count = msg.ATTACH_COUNT > 1 ? msg.ATTACH_COUNT : 1;
			if(item_cnt + attach_count > user_info.ITEM_COUNT) {
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().showCheckItemInvenPopup(null, null, attach_count);
				return;
			}
		}
		// Reached only when every check that applies has passed; the sequence goes to any
		// getAttach method on components three levels up.
		transform.parent.parent.parent.SendMessage ("getAttach", this.msg.SEQ);
	}
}
