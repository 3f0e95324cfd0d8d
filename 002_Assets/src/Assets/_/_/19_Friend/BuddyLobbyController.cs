using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class BuddyLobbyController : MonoBehaviour
{
	public UILabel nameLabel;

	public UITexture imgTexture;

	public UILabel accountLvLabel;

	public UILabel vipLvLabel;

	public UISprite leagueIconSprite;

	public UILabel leagueNameLabel;

	public UILabel continueVictoryLabel;

	public UILabel honorLabel;

	public UILabel rankingLabel;

	public UILabel baseCampLevelLabel;

	public UISprite baseCampThumbSprite;

	public GameObject btnInvite;

	public GameObject btnAccept;

	public UISprite GuildEmblemSprite;

	public UILabel GuildNameLabel;

	public GameObject GuildLayer;

	public UILabel teamPowerLabel;

	public GameObject shieldLayer;

	public GameObject FriendBattleButton;

	public GameObject FriendBattleDoneButton;

	public GameObject FPTButton;

	public GameObject FPTDoneButton;

	public GameObject CommonLayer;

	private long fr_user_seq;

	private FriendInfo fr;

	private string process_friend_type;

	private void Start()
	{
		loadFriendInfo();
		setTeamPower();
	}

	private void loadFriendInfo()
	{
		fr_user_seq = MainDataManager.GetFriendManager().gdy();
		if (fr_user_seq == 0L)
		{
			fr_user_seq = 1L;
		}
		MainDataManager.GetFriendManager().B(fr_user_seq, _setUserResource);
		MainDataManager.GetEquipCharManager().B(fr_user_seq, _setUserInfo);
		MainDataManager.GetFriendManager().B(fr_user_seq, setContinueLabel);
		MainDataManager.GetUnionSkillManager().B(fr_user_seq, setUserBasecamp);
		MainDataManager.GetFriendManager().B(fr_user_seq, getFriendRelation);
		GuildLayer.SetActive(false);
		MainDataManager.GetFriendManager().B(fr_user_seq, setGuildInfo);
	}

	private void setGuildInfo(GuildInfo gi)
	{
		if (gi == null)
		{
			return;
		}
		if (gi.GUILD_SEQ <= 0)
		{
			return;
		}
		GuildLayer.SetActive(true);
		GuildEmblemSprite.spriteName = "GuildEmblem_" + gi.EMBLEM;
		GuildNameLabel.text = gi.GUILD_NAME;
	}

	private void getFriendRelation(FriendInfo friendInfo)
	{
		fr = friendInfo;
		if (!(fr_user_seq == MainDataManager.GetEquipCharManager().gmq().USER_SEQ) && !friendInfo.STATUS.Equals("REQUEST"))
		{
			if (friendInfo.USER_SEQ == 0L || friendInfo.STATUS.Equals("RELEASE"))
			{
				btnInvite.SetActive(true);
				FriendBattleButton.SetActive(false);
				FriendBattleDoneButton.SetActive(false);
				FPTButton.SetActive(false);
				FPTDoneButton.SetActive(false);
			}
			else if (friendInfo.STATUS.Equals("RECEIVE"))
			{
				btnAccept.SetActive(true);
				FriendBattleButton.SetActive(false);
				FriendBattleDoneButton.SetActive(false);
				FPTButton.SetActive(false);
				FPTDoneButton.SetActive(false);
			}
			else
			{
				bool is_done = friendInfo.IS_FIGHT > 0;
				bool is_done2 = friendInfo.SENT_GIFT > 0;
				setBattleButton(is_done);
				setGiftButton(is_done2);
			}
		}
	}

	private void battleDone()
	{
		MainViewController.ToastAlert(Localizer.Translate("내일 다시 전투 가능합니다."));
	}

	private void battleFriend()
	{
		FriendInfo userInfo = fr;
		userInfo.USER_SEQ = fr.FR_USER_SEQ;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Popup/Popup_LeagueInfo", typeof(GameObject)));
		gameObject.transform.parent = CommonLayer.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -15000f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.name = "Popup_LeagueInfo";
		PopupLeagueInfoController component = gameObject.GetComponent<PopupLeagueInfoController>();
		component.gameObject.SetActive(true);
		component.setOpponentInfo(userInfo, false);
		component.setTeamButton(false);
	}

	private void sendDoneFPT()
	{
		MainViewController.ToastAlert(Localizer.Translate("이미 우정포인트를 선물했습니다."));
	}

	private void sendFPT()
	{
		if (fr.ROUTE == "INGAME")
		{
			_sendFPT();
		}
		else
		{
			CommonLayer.GetComponent<MainViewController>().confirm(Localizer.Translate("LINE으로 메시지가 발송됩니다. 우정포인트를 선물하시겠습니까?"), delegate
			{
				_sendFPT();
			});
		}
	}

	private void _sendFPT()
	{
		FPTButton.SetActive(false);
		MainDataManager.GetFriendManager().B(base.gameObject, fr, "F_PT", 1);
		MainDataManager.GetFriendManager().B(cbSendGiftResult);
	}

	private void cbSendGiftResult(A.VLB result)
	{
		MainViewController.forceLoadingEnd();
		string msg = string.Empty;
		if (result.RESULT)
		{
			msg = Localizer.Translate("선물 전송을 완료하였습니다.");
			setSentGift();
		}
		else if (result.RESULT_CODE == "E_FRIEND_ALREADY_RECEIVED_GIFT")
		{
			msg = Localizer.Translate("이미 우정 포인트를 선물 한 친구입니다.");
			setSentGift();
		}
		else
		{
			msg = "[" + result.RESULT_CODE + "] " + Localizer.Translate("선물 전송 중 오류가 발생했습니다.");
			setGiftButton(false);
		}
		CommonLayer.GetComponent<MainViewController>().toastAlert(msg);
	}

	private void setSentGift()
	{
		setGiftButton(true);
		long frUserSeq = MainDataManager.GetFriendManager().gdz().fr.FR_USER_SEQ;
		List<FriendInfo> myFriendList = MainDataManager.GetFriendManager().gdw();
		foreach (FriendInfo item in myFriendList)
		{
			if (item.FR_USER_SEQ == frUserSeq)
			{
				item.SENT_GIFT = 1;
			}
		}
		MainDataManager.GetFriendManager().B(myFriendList);
	}

	private void setGiftButton(bool is_done)
	{
		FPTButton.SetActive(!is_done);
		FPTDoneButton.SetActive(is_done);
	}

	private void setBattleButton(bool is_done)
	{
		FriendBattleButton.SetActive(!is_done);
		FriendBattleDoneButton.SetActive(is_done);
	}

	public void _setUserResource(UserResourceInfo frUserResource)
	{
		leagueIconSprite.spriteName = frUserResource.LEAGUE_ICON;
		leagueNameLabel.text = frUserResource.LEAGUE_NAME;
		honorLabel.text = frUserResource.HONOR.ToString();
		if (shieldLayer == null)
		{
			return;
		}
		shieldLayer.SetActive(false);
		if (!string.IsNullOrEmpty(frUserResource.SHIELD_END_AT))
		{
			DateTime dateTime = DateTime.Parse(frUserResource.SHIELD_END_AT);
			DateTime dateTime2 = DateTime.Parse(frUserResource.CURRENT_AT);
			if ((dateTime - dateTime2).TotalSeconds >= 0.0)
			{
				shieldLayer.SetActive(true);
			}
		}
	}

	public void _setUserInfo(UserInfo frUserInfo)
	{
		nameLabel.text = frUserInfo.USER_NAME;
		accountLvLabel.text = frUserInfo.ACCOUNT_LV.ToString();
		vipLvLabel.text = frUserInfo.VIP_LV.ToString();
		UIHelper.SetImageFrom(imgTexture, frUserInfo.IMG_URL);
	}

	public void setContinueLabel(ContinueVictoryInfo bh)
	{
		if (continueVictoryLabel != null)
		{
			continueVictoryLabel.text = string.Concat(bh.VICTORY_CNT);
		}
		if (rankingLabel != null)
		{
			rankingLabel.text = Localizer.Translate("_RANKING_위").Replace("_RANKING_", bh.RANKING.ToString());
		}
	}

	public void setUserBasecamp(UserBaseCampInfo userBaseCamp)
	{
		BaseCampInfo baseCampInfo = MainDataManager.GetStageManager().ghd(userBaseCamp.BASE_CAMP_IDX);
		if (baseCampLevelLabel != null)
		{
			baseCampLevelLabel.text = string.Concat(userBaseCamp.LEVEL);
		}
		if (baseCampInfo != null)
		{
			setThumbnail(baseCampInfo);
		}
	}

	private void setThumbnail(BaseCampInfo campInfo)
	{
		if (baseCampThumbSprite != null)
		{
			baseCampThumbSprite.spriteName = "Basecamp_" + campInfo.THUMB_SPRITE_NAME;
		}
	}

	public void RequestFriend()
	{
		if (!string.IsNullOrEmpty(process_friend_type))
		{
			return;
		}
		process_friend_type = "REQUEST";
		btnInvite.SetActive(false);
		MainDataManager.GetFriendManager().B(fr_user_seq, cbRequestFriend);
	}

	private void cbRequestFriend(A.VLB result)
	{
		string msg;
		if (result.RESULT)
		{
			if (process_friend_type == "REQUEST")
			{
				msg = Localizer.Translate("친구 신청을 완료하였습니다.");
			}
			else
			{
				msg = Localizer.Translate("친구 수락을 완료하였습니다.");
				MainDataManager.GetFriendManager().B(cbGetNewFriendStatus);
				setBattleButton(false);
				setGiftButton(false);
			}
		}
		else
		{
			if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_FRIEND_COUNT")
			{
				msg = Localizer.Translate("더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
			}
			else if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_TARGET_FRIEND_COUNT")
			{
				msg = Localizer.Translate("상대방이 더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
			}
			else if (process_friend_type == "REQUEST")
			{
				msg = Localizer.Translate("친구 신청 중 오류가 발생하였습니다.");
			}
			else
			{
				msg = Localizer.Translate("친구 수락 중 오류가 발생하였습니다.");
			}
			if (process_friend_type == "REQUEST")
			{
				btnInvite.SetActive(true);
			}
			else
			{
				btnAccept.SetActive(true);
			}
		}
		process_friend_type = null;
		MainViewController.ToastAlert(msg);
	}

	private void cbGetNewFriendStatus(bool result)
	{
	}

	public void AcceptFriend()
	{
		CommonLayer.GetComponent<MainViewController>().confirm(Localizer.Translate("친구 수락 하시겠습니까?\n수락할 경우 내 사진이 해당 친구에게 보여집니다."), _acceptFriend);
	}

	private void _acceptFriend()
	{
		if (!string.IsNullOrEmpty(process_friend_type))
		{
			return;
		}
		process_friend_type = "ACCEPT";
		btnAccept.SetActive(false);
		MainDataManager.GetFriendManager().B(fr_user_seq, cbRequestFriend);
	}

	private void cbInitTeamPower(A.VLB result)
	{
		teamPowerLabel.text = result.INT_VALUE.ToString();
	}

	private void setTeamPower()
	{
	}
}
